using UnityEngine;

/// <summary>
/// Simple example script that creates an instance of the specified game object as its child.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	public GameObject Attach (GameObject prefab)
	{
		// Passing the current prefab again returns the existing child without recreating it.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			if (mChild != null) Destroy(mChild);
			
			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform ct = mChild.transform;
				ct.parent = t;
				// The child's local transform is reset after parenting, so it sits exactly on the
				// attachment point.
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
                ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
