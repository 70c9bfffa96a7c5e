// Stand-in for NGUI, which no registry serves: only the members this project calls.
using UnityEngine;

public class UIAtlas : MonoBehaviour {
}

public class UILabel : MonoBehaviour {
	public string text;
}
