/*
 * Builds child GameObjects with PSD_Layer components from a comma-separated text layout, both in
 * the editor and at runtime. Setting load makes the next Update call Load. Load reads the size
 * header, creates or reuses one child per row, fills each layer's fields, then calls Init on every
 * layer. Each layer reads this component's atlas, textures, size, screen and real_screen to size
 * itself.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class PSD_Import : MonoBehaviour
{	
	public UIAtlas atlas;
	public string texturePath;
	public Texture[] textures;
	public TextAsset data;
	public Vector2 size;
	public Vector2 screen;
	public Vector2 real_screen;
	public PSD_Layer[] layers;
	public bool load;
	public bool Static;
	public bool ratio = true;		
	
	public Texture FindTexture(string name)
	{
		foreach (Texture t in textures)
		{
			if (t.name == name)
			{
				return t;
			}
		}
		name = "Assets/"+texturePath+"/"+name+".png";
		return null;
	}
	
	void Start()
	{
	}	
	void Update()
	{
		if (load) Load();
		// Cleared after every Update, so setting load once triggers exactly one Load.
		load = false;
	}	
		
	
	public void Clear()
	{
		foreach (Transform t in transform)
		{
			Destroy(t.gameObject);
		}
		layers = null;
	}
	public void Load()
	{
		
		if (data == null)
		{
			return;
		}		
		Quaternion saved_rotation = transform.localRotation;
		transform.localRotation = Quaternion.Euler(0, 0, 0);
		string[] lines = data.text.Split('\n');
		
		
		string[] tokens = lines[0].Split(',');		
		Vector2 s = new Vector2(Parse(tokens[0]), Parse(tokens[1]));
		size = s;
		int n = Parse(lines[1]);
		int offset = 4;
		
		if (layers == null || layers.Length != n)
		{
			layers = new PSD_Layer[n];
		}
		for(int i = 0; i < n; i++)
		{
			int j = offset + i;
			string[] toks = lines[j].Split(',');
			
			int size = toks.Length;
			
			string file_name = toks[0];			
			
			// Whitespace is stripped for the child lookup, while obj.name keeps the raw field.
			file_name = file_name.Replace(" ", string.Empty).Replace("\t", string.Empty);
			
			
			GameObject layer = Find(file_name);			
			PSD_Layer obj = layer.AddOnce<PSD_Layer>();			
			obj.depth = Parse(toks[1]);
			obj.x = Parse(toks[2]);
			obj.y = Parse(toks[3]);
			obj.w = Parse(toks[4]);
			obj.h = Parse(toks[5]);			
			
			// The image is taken from the last field, with \r removed because lines were split on
			// \n only.
			obj.image = toks[size - 1].Replace(" ", string.Empty).Replace("\t", string.Empty).Replace("\r", string.Empty);
			obj.name = toks[0];
			obj.root = this;
			obj.Static = Static;
			// Cleared so the following Init skips its early return.
			obj.init = false;
			
			layers[i] = obj;
		}
		
		foreach (PSD_Layer l in layers)
		{
			l.Init("PSD_Import");
		}
		transform.localRotation = saved_rotation;
	}
	public static int Parse(string s)
	{
		// Unparsable text yields 0, as with "12.5" or an empty field, while " 12 " becomes 12.
		s = s.Replace(" ", string.Empty);
		try
		{
			return int.Parse(s);
		}
		catch (Exception)
		{
			return 0;
		}
	}
	
	public GameObject Find(string name)
	{
		GameObject ret = null;
		
		Transform t = gameObject.transform.Find(name);
		if (t == null)
		{
			ret = new GameObject();
			ret.name = name;
			ret.layer = gameObject.layer;
			ret.transform.parent = gameObject.transform;
		}
		else
		{
			ret = t.gameObject;
		}
		return ret;
	}
}
