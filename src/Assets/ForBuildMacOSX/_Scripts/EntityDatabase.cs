/*
 * Empty component that BuildBoot adds to the game manager object as GameDatabase's entity
 * database.
 */
using UnityEngine;

public class EntityDatabase : MonoBehaviour {
}
