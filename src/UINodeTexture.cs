/*
 * When the object's UITexture has no texture yet, loads the bytes at "Bytes/Texture/" + name from
 * Resources. It decodes them into a new Texture2D (LoadImage resizes the 1x1 placeholder), assigns
 * the texture, and then unloads unused assets. Nothing happens when there is no UITexture or the
 * name is empty.
 */
using UnityEngine;

// 避免网络加载资源时图片加载一瞬间的闪烁
public class UINodeTexture : MonoBehaviour { 
	
	/// <summary>
	/// 资源名称
	/// </summary>
	public string name;

	void Awake ()
	{
		UITexture uiTexture = gameObject.GetComponent<UITexture>();
		if(uiTexture == null || name.Equals(string.Empty))
			return;
		if(uiTexture.mainTexture == null)
		{
			string path = "Bytes/Texture/" + name;
			TextAsset textAsset = (TextAsset)Resources.Load(path, typeof(TextAsset));
			
			if(!textAsset)
			{
				Debug.LogError("Can't find path:" + path);
			}
			else
			{
				Texture2D texture = new Texture2D(1, 1);
				texture.LoadImage(textAsset.bytes);
				uiTexture.mainTexture = texture;
			}
			
			Resources.UnloadUnusedAssets();
		}
	}
}
