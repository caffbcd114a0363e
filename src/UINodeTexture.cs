using UnityEngine;

// 避免网络加载资源时图片加载一瞬间的闪烁
public class UINodeTexture : MonoBehaviour { 
	
	/// <summary>
	/// 资源名称
	/// </summary>
	public string name;

	/// <summary>
	/// Fills an empty UITexture from image bytes stored as a TextAsset at
	/// Bytes/Texture/&lt;name&gt;. This runs in Awake so the image is set before the first frame.
	/// </summary>
	void Awake ()
	{
		UITexture _Texture = gameObject.GetComponent<UITexture>();
		if(_Texture == null || name.Equals(string.Empty))
			return;
		// A texture already assigned is left alone.
		if(_Texture.mainTexture == null)
		{
			string path = "Bytes/Texture/" + name;
			TextAsset _ta = (TextAsset)Resources.Load(path, typeof(TextAsset));
			
			if(!_ta)
			{
				Debug.LogError("Can't find path:" + path);
			}
			else
			{
				// The 1x1 size is only a placeholder; LoadImage resizes the texture to the decoded
				// image.
				Texture2D _tex = new Texture2D(1, 1);
				_tex.LoadImage(_ta.bytes);
				_Texture.mainTexture = _tex;
			}
			
			Resources.UnloadUnusedAssets();
		}
	}
}
