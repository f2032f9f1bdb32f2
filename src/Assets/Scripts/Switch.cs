/*
 * A one-shot pressure switch: the first collider entering sinks it 0.1 units, plays a sound and
 * dims its second material. Later entries do nothing until OnRevert restores position and colors.
 */
using UnityEngine;

public class Switch : MonoBehaviour {
	protected Vector3 mOriPos;
	protected bool mIsActivated;
	protected MeshRenderer mMeshRenderer;
	void Start () {
		mOriPos = transform.position;
		mIsActivated = false;
		mMeshRenderer = GetComponent<MeshRenderer>();

		// Needs at least two materials; only index 1 is recolored.
		mMeshRenderer.materials[1].SetColor("_IllumColor", Color.white / 1.4f);
		mMeshRenderer.materials[1].SetColor("_Color", Color.white / 1.4f);
	}

	void OnTriggerEnter(Collider other) {
		if(mIsActivated)
			return;

		AudioController.Play("ui_close");

		mIsActivated = true;
		Vector3 pos = transform.position;
		pos.y -= 0.1f;
		transform.position = pos;

		mMeshRenderer.materials[1].SetColor("_IllumColor", Color.clear);
		mMeshRenderer.materials[1].SetColor("_Color", Color.white / 2);
	}

	void OnRevert()
	{
		transform.position = mOriPos;
		mIsActivated = false;
		mMeshRenderer.materials[1].SetColor("_IllumColor", Color.white / 1.4f);
		mMeshRenderer.materials[1].SetColor("_Color", Color.white / 1.4f);
	}
}
