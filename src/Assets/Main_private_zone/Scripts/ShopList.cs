/*
 * Rebuilds its children as one UITexture per level whose availability equals private_zone, so true
 * lists owned levels and false lists levels still for sale. Refresh only raises a flag; the next
 * Update destroys the old children, rebuilds them and asks a Slideshow on the same object to
 * re-collect them. Each child carries a HasIndex holding its level's index.
 */
using UnityEngine;

public class ShopList : MonoBehaviour {
	public Texture[] textures;
	public bool private_zone = false;

	public bool should_refresh = true;

	void Start() {
		Refresh();
	}

	public int Count { get {
			return textures.Length;
	}}

	void Update() {
		ForceRefresh();
	}

	public void Refresh() {
		should_refresh=true;
	}
	public void ForceRefresh() {
		if(!should_refresh) {
			return ;
		}
		should_refresh=false;
		foreach(Transform child in transform) {
			// Destroy finishes at the end of the frame, and the Slideshow waits 0.1 s before
			// re-collecting, so it sees only the new children.
			Object.Destroy(child.gameObject);
		}
		Load();
		Slideshow ss = this.gameObject.GetComponent<Slideshow>();
		if(ss!=null) {
			ss.Refresh();
		}
	}

	void Load() {
		// The first pass sizes the array and the second fills it in the same level order.
		int n=0;
		foreach(var level in Loader.I.levels) {
			if(level.available.Value==private_zone) {
				n++;
			}
		}
		int i = 0;

		textures = new Texture[n];
		foreach(var level in Loader.I.levels) {
			if(level.available.Value==private_zone) {
				textures[i]=level.background;
				i++;
			}
		}

		i=0;
		int j=0;
		foreach(Texture texture in textures) {
			UITexture cpy = new GameObject("Image "+i).Add<UITexture>();
			cpy.gameObject.layer=this.gameObject.layer;
			cpy.mainTexture = texture;
			// Shows a horizontal band of each texture, from v 0.35 to 0.85.
			cpy.uvRect = new Rect(0, 0.35f, 1, 0.5f);
			cpy.pivot = UIWidget.Pivot.TopLeft;

			// j walks the levels in the same order as the fill loop, so the i-th texture gets the
			// index of the i-th matching level.
			while(Loader.I.levels[j].available.Value != private_zone) {
				j++;
			}
			HasIndex hi = cpy.gameObject.Add<HasIndex>();
			var level = Loader.I.levels[j];
			hi.index = level.index;
			j++;

			cpy.transform.parent = this.transform;
			i++;
		}
	}
}
