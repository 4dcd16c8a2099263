/*
 * A component that only holds two UILabel references, titleText and valueText.
 */
using UnityEngine;

public class RecordIndex : MonoBehaviour
{
	public UILabel titleText;
	public UILabel valueText;
}
