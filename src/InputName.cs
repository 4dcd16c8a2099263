/*
 * Copies the text of one label into another label on every frame.
 */
using UnityEngine;

public class InputName : MonoBehaviour {

	public UILabel textMesh;
	public UILabel uiLabel;

	void Start() {

	}

	void Update() {
		UpdateInput();
	}

	void UpdateInput() {
		textMesh.text = uiLabel.text;
	}

}
