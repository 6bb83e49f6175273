// Stand-in for the minimap package's GUIManager: a renderer, so there is nothing to draw.
using UnityEngine;

public class GUIManager : MonoBehaviour {
}
