/*
 * Each frame reads the Choose selection and slides the texture's UV window only when that
 * selection changes.
 */
using UnityEngine;

public class TextureChooseAlign : MonoBehaviour {

	private int prevIndex=-1;
	public UITexture texture;

	void Start()  {
	}
	
	// Update is called once per frame
	void Update() {
		Choose choose = SuckLess.Get<Choose>(gameObject);
		Select(choose.selection);
	}
	
	void Select(int index) {
		if (prevIndex==index) return;
		prevIndex=index;
		Rect r = texture.uvRect;
		// Index 0 gives x of 1/3, 1 gives 0, and 2 gives -1/3.
		r.x=(1-index)/3.0f;
		texture.uvRect=r;
	}
}
