// Stand-in for 2D Toolkit's text mesh: it holds its text and draws nothing.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
    public string text = "";
}
