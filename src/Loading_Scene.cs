/*
 * Loads a scene by build index asynchronously and shows a panel whose slider and text follow the
 * load progress each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class Loading_Scene : MonoBehaviour {
	public Text progressText;
	public Slider progressSlider;
	public GameObject loadingPanel;

	public void LoadLevel(int levelindex) {
		StartCoroutine(LoadProgress(levelindex));
	}
	
	IEnumerator LoadProgress(int levelindex) {
		AsyncOperation operation = SceneManager.LoadSceneAsync(levelindex);
		loadingPanel.SetActive(true);
		while (!operation.isDone) {
			// Unity reports progress 0.9 once loading finishes before activation, so 0.45 maps to
			// 0.5 and shows 50%.
			float progress = Mathf.Clamp(operation.progress/0.9f, 0f, 1f);
			progressSlider.value = progress;
			progressText.text = progress*100f + "%";
			yield return null;
		}
	}
}
