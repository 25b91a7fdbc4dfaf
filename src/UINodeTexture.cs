/*
 * In Awake, fills an empty UITexture from the TextAsset at "Bytes/Texture/" plus name by decoding
 * its bytes into a new Texture2D, then unloads unused assets; a missing asset only logs an error.
 */
using UnityEngine;

public class UINodeTexture : MonoBehaviour {

	public string name;

	void Awake () {
		UITexture texture = gameObject.GetComponent<UITexture>();
		if (texture == null || name.Equals(string.Empty))return;
		if(texture.mainTexture == null){
			string path = "Bytes/Texture/" + name;
			TextAsset bytesAsset = (TextAsset)Resources.Load(path, typeof(TextAsset)) ;
            if(!bytesAsset){
                Debug.LogError("Can't find path:"+path);
            }
            else{
			    Texture2D texture2D = new Texture2D (1, 1);
			    texture2D.LoadImage (bytesAsset.bytes);
			    texture.mainTexture = texture2D;
            }
			Resources.UnloadUnusedAssets();
		}
	}
}
