/*
 * Callback signatures for a selection change with an id, and a position offset.
 */
using UnityEngine;

public delegate void OnSelect(bool selected, int id);

public delegate void OnSetPos(Vector3 offset);
