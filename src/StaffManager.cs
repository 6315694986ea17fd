using UnityEngine;

public class StaffManager : MonoBehaviour
{
	readonly string DEFAULT_PREFAB_NAME = "Staff Default";
	Staff _staff;

	public Staff staff
	{
		get { return _staff; }
	}

	/// <summary>
	/// Removes the staff member of an earlier Initialize, so CreateStaff starts from none.
	/// </summary>
	public void Initialize ()
	{
		if (_staff) {
			Destroy(_staff.gameObject);
			_staff = null;
		}
	}

	/// <summary>
	/// Builds the staff member from Character Prefabs/Staff Prefabs/(metadata.prefab or Staff
	/// Default) at a random point of its area. Meeting a locked staff member unlocks it.
	/// </summary>
	public void CreateStaff (StaffMetadata metadata, Area movableArea)
	{
		var prefabName = string.IsNullOrEmpty(metadata.prefab) ? DEFAULT_PREFAB_NAME : metadata.prefab;
		var prefab = Resources.Load<GameObject>("Character Prefabs/Staff Prefabs/" + prefabName);
		_staff = (Instantiate(prefab) as GameObject).GetComponent<Staff>();

		var t = _staff.transform;
		t.parent = movableArea.transform;
		t.localScale = Vector3.one;
		t.position = movableArea.GetRandomPoint();
		_staff.metadata = metadata;
		_staff.animator.characterMetadata = metadata;
		_staff.movableArea = movableArea;

		if (metadata.isLocked) {
			metadata.ForceUnlock();
		}
	}
}
