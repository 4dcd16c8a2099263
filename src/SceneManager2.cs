/*
 * Keeps the last awakened instance in a static field and forwards Load to SceneManager.LoadScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManager2 : MonoBehaviour
{
	public static SceneManager2 instance;

	private void Awake()
	{
		instance = this;
	}

	public void Load(string name)
	{
		SceneManager.LoadScene(name);
	}
}
