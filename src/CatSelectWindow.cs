/*
 * Only a static boolean flag, false until some code sets it.
 */
using UnityEngine;

public class CatSelectWindow : MonoBehaviour
{
	public static bool CatSelectOpenFlag;
}
