/*
 * Builds a flat quad mesh showing one sprite from an NGUI atlas. In the editor it rebuilds every
 * frame; in play mode it builds once in Start and then removes itself. The quad lies in the local
 * XZ plane facing +Y, and its UVs cover the sprite's rectangle in the material's main texture. Its
 * X scale follows the sprite's aspect ratio.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MySprite : MonoBehaviour {

	public UIAtlas atlas;
	public string spriteName;

	void Start()
	{
		if(Application.isPlaying == false)
		{
			ChangeSprite();
		}
		else
		{
			ChangeSprite();
			Destroy(this);
		}
	}

	void ChangeSprite()
	{
		UISpriteData uisprite = null;
		if(atlas != null)
		{
			uisprite = atlas.GetSprite(spriteName);
		}
		
		if(uisprite != null)
		{
			Mesh mesh = new Mesh();
			GetComponent<MeshFilter>().mesh = mesh;
			
			Vector2[] uv = new Vector2[4];
			Vector3[] vertices = new Vector3[4];
			int[] triangles = {0,1,2,1,3,2};
			Vector3[] normals = new Vector3[4];
			vertices[0] = new Vector3(-1, 0, 1);
			vertices[1] = new Vector3(1, 0, 1);
			vertices[2] = new Vector3(-1, 0, -1);
			vertices[3] = new Vector3(1, 0, -1);
			normals[0] = new Vector3(0, 1, 0);
			normals[1] = new Vector3(0, 1, 0);
			normals[2] = new Vector3(0, 1, 0);
			normals[3] = new Vector3(0, 1, 0);
			
			Rect inner = new Rect(uisprite.x,uisprite.y,uisprite.width,uisprite.height);
			Rect uvRect = NGUIMath.ConvertToTexCoords(inner, renderer.sharedMaterial.mainTexture.width, renderer.sharedMaterial.mainTexture.height);

			uv[2] =  new Vector2(uvRect.x, uvRect.y);   		//左下角
			uv[3] = new Vector2(uvRect.width + uvRect.x, uvRect.y);  	//右下角
			uv[0] = new Vector2(uvRect.x, uvRect.height + uvRect.y);  //左上角
			uv[1] = new Vector2(uvRect.width + uvRect.x, uvRect.height + uvRect.y); 	//右上角

			mesh.vertices = vertices;
			mesh.uv = uv;
			mesh.normals = normals;
			mesh.triangles = triangles;
			// For example, a 64 by 32 sprite gives a scale of (1.8, 1, 0.9), keeping the 2:1 shape
			// after the shared 0.9 shrink.
			transform.localScale = new Vector3(inner.width/inner.height * 0.9f,1,0.9f);
		}
	}

	void Update()
	{
		ChangeSprite();
	}
}
