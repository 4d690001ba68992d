// Stand-in for the Standard Assets TimedObjectDestructor script: once added, it destroys its
// GameObject after timeOut seconds (one second unless a scene sets it).
using UnityEngine;

public class TimedObjectDestructor : MonoBehaviour
{
	public float timeOut = 1.0f;

	void Awake()
	{
		Invoke("DestroyNow", timeOut);
	}

	void DestroyNow()
	{
		Destroy(gameObject);
	}
}
