using UnityEngine;
using System.Collections;

public class PAGE3 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (Waitforseconds ());
	}

	// Update is called once per frame
	void Update () {

	}

	IEnumerator Waitforseconds ()
	{
		yield return new WaitForSeconds(5);
		Application.LoadLevel ("AR_FINAL");
	}
}
