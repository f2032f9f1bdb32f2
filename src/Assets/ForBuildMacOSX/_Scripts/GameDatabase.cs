/*
 * Exposes the entity database of the most recently awakened instance through a static EntityDB
 * property.
 */
using UnityEngine;

public class GameDatabase : MonoBehaviour {

	protected static GameDatabase mInstance = null;

	public EntityDatabase mEntDB;

	void Awake() {
	
		mInstance = this;
	}

	public static EntityDatabase EntityDB {
		get {
			return mInstance.mEntDB;
		}
	}
}
