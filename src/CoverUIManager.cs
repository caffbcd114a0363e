/*
 * Passes showLayer by name to the language setting; showLayer loads the main scene.
 */
using UnityEngine;

public class CoverUIManager : MonoBehaviour {
	
	void Start () {
		MonoSingleton<LanguageSetting>.instance.getLanguage (gameObject, "showLayer");
	}

	public void showLayer() {
		Application.LoadLevel(SceneName.nMain);
	}
}
