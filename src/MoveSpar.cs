using UnityEngine;
using System.Collections;

/// <summary>
/// Reward effect: shows the (hidden) object, flies it to the counter at local (x, y), then destroys it.
/// </summary>
public class MoveSpar : MonoBehaviour
{
	public float moveTime = 0.8f;

	public void moveGetSpar(float x, float y)
	{
		gameObject.SetActive(true);
		StartCoroutine(moveTo(new Vector3(x, y, transform.localPosition.z)));
	}

	IEnumerator moveTo(Vector3 target)
	{
		Vector3 from = transform.localPosition;
		for (float t = 0; t < moveTime; t += Time.deltaTime)
		{
			transform.localPosition = Vector3.Lerp(from, target, t / moveTime);
			yield return null;
		}
		transform.localPosition = target;
		Destroy(gameObject);
	}
}
