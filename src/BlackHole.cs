/*
 * Stores a sprite, a movement vector, two timers and a block type, with no behavior.
 */
using UnityEngine;

public class BlackHole : MonoBehaviour {

    public UISprite sprite;

    public Vector3 move;
    public float timerX;
    public float timerY;

    public BlockManager.Type changeType;

}
