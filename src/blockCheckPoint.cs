using UnityEngine;

public class blockCheckPoint : MonoBehaviour
{
	public bool _bLeft;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// Matched by object name; renaming "role" stops hit reports.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.name == "role")
		{
			gameManager._scriptRole.beStrike(_bLeft, gameObject);
		}
	}
}
