/*
 * Shows a nation on a splash: it writes the name into every text mesh, loads the flag texture from
 * Resources and turns the flag by the nation's display rotation.
 */
using UnityEngine;

public class ChampNationSplash : MonoBehaviour {

	public TextMesh[] tms;
	public MeshRenderer ren;
	
	void Start () {
		// Disabling stops Update calls only; SetNation still works when called.
		enabled = false;
	}
	
	public void SetNation(Nationality n){
		foreach (TextMesh tm in tms) {
			tm.text = n.name;
		}
		ren.material.color = Color.white;
		ren.material.mainTexture = Resources.Load("Textures/Flags/"+ n.flagTextureName, typeof(Texture2D)) as Texture2D;
		ren.transform.localRotation = Quaternion.Euler(-90f, 0f, n.displayRotation);
	}
	
	void Update () {
	
	}
}
