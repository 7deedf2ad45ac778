/*
 * Animated beam between point[0] and point[1], drawn as one quad. In move1 a helper end travels
 * toward point[1] at 180 units per second. Within 3 units the beam switches to move2, where it
 * fades out and destroys itself and both helpers. Each frame it steps the texture and rebuilds the
 * quad.
 */
using System;
using UnityEngine;

public class Line : MonoBehaviour
{
	/// <summary>
	/// Index 0 is the origin and 1 the target; either being destroyed or inactive removes the beam.
	/// </summary>
	public Transform[] point;

	public bool moveOver;

	private MeshFilter thisMeshFilter;

	private Vector3[] newVertices = new Vector3[4];

	private Vector2[] newUV = new Vector2[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) };

	/// <summary>
	/// Two triangles over vertices 0–1 on the origin side and 2–3 on the target side.
	/// </summary>
	private int[] newTriangles = new int[] { 2, 0, 3, 3, 0, 1 };

	private string moveState = "move1";

	private Transform point1;

	private Transform point2;

	private MeshRenderer thisMeshRender;

	private float alpha = 1f;

	private int Index;

	private float t;

	private void ChangeMesh(Vector3 vec)
	{
		// The quad spans the real endpoints; the helpers only supply the direction its width comes
		// from.
		this.newVertices[0] = this.point[0].position - vec;
		this.newVertices[1] = this.point[0].position + vec;
		this.newVertices[2] = this.point[1].position - vec;
		this.newVertices[3] = this.point[1].position + vec;
		this.thisMeshFilter.mesh.vertices = this.newVertices;
	}

	private void DestroyThis()
	{
		UnityEngine.Object.Destroy(base.gameObject);
		UnityEngine.Object.Destroy(this.point1.gameObject);
		UnityEngine.Object.Destroy(this.point2.gameObject);
	}

	private void Offset()
	{
		this.t += Time.deltaTime;
		if (this.t > 0.1f)
		{
			this.t = 0f;
			this.Index++;
			if (this.Index >= 6)
			{
				this.Index = 0;
			}
			Vector2 frameSize = new Vector2(1f, 0.166666672f);
			int column = this.Index % 1;
			int row = this.Index / 1;
			// Frames are stacked vertically in sixths from the top: Index 2 gives offset y = 1 −
			// 1/6 − 2/6 = 0.5.
			Vector2 frameOffset = new Vector2(column * frameSize.x, 1f - frameSize.y - row * frameSize.y);
			this.thisMeshRender.material.SetTextureOffset("_MainTex", frameOffset);
			this.thisMeshRender.material.SetTextureScale("_MainTex", frameSize);
		}
	}

	private void Start()
	{
		this.point1 = (new GameObject("point1")).transform;
		this.point2 = (new GameObject("point2")).transform;
		this.point1.position = this.point[0].position + new Vector3(0f, 2f, 0f);
		this.point2.position = this.point[0].position + new Vector3(0f, 2f, 0f);
		this.thisMeshFilter = base.GetComponent<MeshFilter>();
		this.thisMeshFilter.mesh.uv = this.newUV;
		this.thisMeshFilter.mesh.triangles = this.newTriangles;
		this.thisMeshRender = base.GetComponent<MeshRenderer>();
	}

	private void Update()
	{
		if (this.point[1] == null || this.point[0] == null)
		{
			this.DestroyThis();
			return;
		}
		if (!this.point[1].gameObject.active || !this.point[0].gameObject.active)
		{
			this.DestroyThis();
			return;
		}
		if (this.moveState == "move1")
		{
			this.point1.position = this.point[0].position;
			this.point2.LookAt(this.point[1].position);
			this.point2.Translate(Vector3.forward * Time.deltaTime * 180f);
			if (Vector3.Distance(this.point2.position, this.point[1].position) <= 3f)
			{
				this.moveOver = true;
				this.moveState = "move2";
			}
		}
		else if (this.moveState == "move2")
		{
			this.point1.position = this.point[0].position;
			this.point2.position = this.point[1].position;
			// At 1.5 per second, the fade from full alpha takes about two thirds of a second.
			this.alpha = this.alpha - Time.deltaTime * 1.5f;
			if (this.alpha <= 0f)
			{
				this.alpha = 0f;
				this.DestroyThis();
			}
			this.thisMeshRender.material.color = new Color(1f, 1f, 1f, this.alpha);
		}
		this.Offset();
		// The side vector's length is the sine of the helper direction's angle to vertical, so the
		// quad is two units wide for a horizontal direction.
		this.ChangeMesh(Vector3.Cross((this.point2.position - this.point1.position).normalized, Vector3.up));
	}
}
