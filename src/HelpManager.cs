/*
 * A component holding one public boolean, HelpFlag, with no behavior.
 */
using UnityEngine;

public class HelpManager : MonoBehaviour
{
	public bool HelpFlag;
}
