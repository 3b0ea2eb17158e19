/*
 * Draws one node of a knockout bracket and its connector lines. In Awake a node with children
 * moves to the x midpoint of its first two children and draws a line down toward them. A node with
 * a parent draws a line up toward the parent and a line across to the midpoint shared with its
 * sibling. AddNation marks who holds the node, and PaintNode shows that holder's flag and colours
 * the connectors.
 */
using UnityEngine;

public class ChampNode : MonoBehaviour {

	public ChampNode parentNode;
	public ChampNode[] childrenNode;
	
	protected LineRenderer lrOut1, lrOut2, lrIn;
	
	protected ChampNode siblingNode;
	
	private MeshRenderer sphere;
	
	public Nationality nation;
	public bool isActive;
	
	void Awake(){
		sphere = GetComponentInChildren<MeshRenderer>();
		// A non-empty childrenNode must have at least two entries, because both [0] and [1] are
		// read. Example: children at x -2 and 2 place this node at x 0.
		if (childrenNode.Length > 0) {
			transform.position = new Vector3((childrenNode[0].transform.position.x + childrenNode[1].transform.position.x)/2, 
				transform.position.y, 
				transform.position.z);
			
					GameObject child = new GameObject("Line In");
					child.transform.parent = transform;
					lrIn = child.AddComponent(typeof(LineRenderer)) as LineRenderer;
					lrIn.useWorldSpace = false;
					lrIn.material = Resources.Load("Materials/SolidMats/Lit") as Material;
					lrIn.SetVertexCount(2);
					lrIn.SetPosition(0, transform.position);
					// The in line runs halfway down toward the first child. Example: node y 4 and
					// child y 2 give an end at y 3.
					lrIn.SetPosition(1, new Vector3(transform.position.x, transform.position.y - (transform.position.y - childrenNode[0].transform.position.y)/2, transform.position.z));
					lrIn.SetWidth(0.1f, 0.1f);
			
		}
		if (parentNode) {
			// The parent's childrenNode must hold this node and exactly one other, which becomes
			// the sibling.
			siblingNode = (parentNode.childrenNode[0] == this)?parentNode.childrenNode[1]:parentNode.childrenNode[0];
			
					GameObject child = new GameObject("Line Out1");
					child.transform.parent = transform;
					lrOut1 = child.AddComponent(typeof(LineRenderer)) as LineRenderer;
					lrOut1.material = Resources.Load("Materials/SolidMats/Lit") as Material;
					lrOut1.SetVertexCount(2);
					lrOut1.SetPosition(0, transform.position);
					// This vertical line runs from the node halfway toward the parent's y. The
					// parent only changes its x in Awake, so the y used here is the same whichever
					// Awake runs first.
					lrOut1.SetPosition(1, new Vector3(transform.position.x, transform.position.y - (transform.position.y - parentNode.transform.position.y)/2, transform.position.z));
					lrOut1.SetWidth(0.1f, 0.1f);
					lrOut1.useWorldSpace = false;
					
					// set up out2
					child = new GameObject("Line Out2");
					child.transform.parent = transform;
					lrOut2 = child.AddComponent(typeof(LineRenderer)) as LineRenderer;
					lrOut2.material = Resources.Load("Materials/SolidMats/Lit") as Material;
					lrOut2.SetVertexCount(2);
					lrOut2.SetPosition(0, new Vector3(transform.position.x, transform.position.y - (transform.position.y - parentNode.transform.position.y)/2, transform.position.z));
					// The line runs across from the vertical midpoint to the x halfway to the
					// sibling. Example: node x -2 and sibling x 2 end at x 0. The sibling's x is
					// read as it stands now, and a sibling with children recentres itself in its
					// own Awake.
					lrOut2.SetPosition(1, new Vector3((transform.position.x + siblingNode.transform.position.x)/2, transform.position.y - (transform.position.y - parentNode.transform.position.y)/2, transform.position.z));
					lrOut2.SetWidth(0.1f, 0.1f);
					lrOut2.useWorldSpace = false;
				
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Only records the holder; PaintNode must run afterwards for the node to show it.
	/// </summary>
	public void AddNation(Nationality n){
		nation = n;
		isActive = true;
	}
	
	public void PaintNode(){
		if (isActive) {
			sphere.material.mainTexture = Resources.Load("Textures/Flags/"+ nation.flagTextureName, typeof(Texture2D)) as Texture2D;
			sphere.transform.rotation  = Quaternion.Euler(-90f, 0f, nation.displayRotation);
			if (lrIn) lrIn.material.SetColor("_Emission", Color.green);
			// The out lines turn green when the parent holds this node's nation, meaning the
			// nation advanced, and red when it holds another. Nothing changes while the parent is
			// inactive.
			if (parentNode && parentNode.isActive) {
				if (parentNode.nation == nation){
					if (lrOut1) lrOut1.material.SetColor("_Emission", Color.green);
					if (lrOut2) lrOut2.material.SetColor("_Emission", Color.green);
				} else {
					if (lrOut1) lrOut1.material.SetColor("_Emission", Color.red);
					if (lrOut2) lrOut2.material.SetColor("_Emission", Color.red);
				}
			}
			
		}
	}
}
