// DECLARATION ONLY (issue 8 fills it)
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
  public static Hashtable Hash(params object[] args) { return new Hashtable(); }
  public static void MoveBy(GameObject target, Hashtable args) {}
  public static void RotateBy(GameObject target, Hashtable args) {}
}
