/*
 * Chooses the cloud artwork at startup from the current world mode. Bird sprites and their
 * movement vectors are kept in two lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageSelectObjects : MonoBehaviour {

    public UISprite cloud1;
    public UISprite cloud2;

    public List<UISprite> birds = new List<UISprite>();
    public List<Vector3> birdMoves = new List<Vector3>();

    /// <summary>
    /// Starts false, so the first Update sets it and later frames skip that block.
    /// </summary>
    bool lateInitFinish;

    void Start () {
        switch (WorldManager.worldMode) {
            case WorldManager.Mode.Normal:
                cloud1.spriteName = "object_1";
                cloud2.spriteName = "object_2";
                break;
            case WorldManager.Mode.Difficult:
                cloud1.spriteName = "object_1_2";
                cloud2.spriteName = "object_2_2";
                break;
            // Infinity and any mode not listed above share the third sprite set.
            case WorldManager.Mode.Infinity:
            default:
                cloud1.spriteName = "object_1_3";
                cloud2.spriteName = "object_2_3";
                break;
        }
    }

    void Update () {
        if (!lateInitFinish) {
            lateInitFinish = true;
        }
    }

    void InitFriendIcons () {

    }


}
