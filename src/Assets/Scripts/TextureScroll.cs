/*
 * Scrolls one texture of a material by Velocity units per second, starting from StartOffset.
 */
using UnityEngine;

public class TextureScroll : MonoBehaviour {

	public Vector2 Velocity;

	protected Material mMat;
	public int MatIndex;

	public Material Mat
	{
		get{
			if(mMat == null)
			{
				// Uses sharedMaterials, so every renderer sharing that material scrolls too.
				mMat = this.GetComponent<MeshRenderer>().sharedMaterials[MatIndex];
			}
			return mMat;
		}
	}
	public Vector2 StartOffset;

	public string TexName = "_MainTex";

	protected Vector2 mCurOffset = Vector2.zero;

	void Start () {
		mCurOffset = StartOffset;

		Mat.SetTextureOffset(TexName, mCurOffset);
	}
	
	void Update () {
		mCurOffset += Velocity * Time.deltaTime;

		Mat.SetTextureOffset(TexName, mCurOffset);
	}
}
