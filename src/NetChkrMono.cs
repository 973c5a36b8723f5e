using UnityEngine;

public class NetChkrMono:MonoBehaviour {
	private int _netType;
	public int netType {
		get {
			return _netType;
		}
	}
	public void CheckNet(string message) {
		// Unparsable, null or overflowing text resets the stored type to 0.
		int.TryParse(message, out _netType);
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
