using UnityEngine;

/// <summary>
/// Attach this script to bones in your skeletons. Using it you can attach prefabs to bones correctly,
/// without breaking animation. Note that the prefab's root object should have no rotation of its own.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified object to the game object's transform.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Attaching the same prefab again keeps the current instance; a different prefab or null
		// destroys it first.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			if (mChild != null)
			{
				Object.Destroy(mChild);
			}

			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Object.Instantiate(mPrefab, t.position, t.rotation) as GameObject;

				Transform myTrans = mChild.transform;
				// The local transform is reset after parenting, so the model sits exactly on the
				// bone and follows its animation.
				myTrans.parent = t;
				myTrans.localPosition = Vector3.zero;
				myTrans.localRotation = Quaternion.identity;
				myTrans.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
