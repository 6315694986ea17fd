/*
 * Loads field metadata sorted by order. For a hero level it then instantiates that field's prefab
 * under this object, replacing the previous field. Initialize must run before CreateField.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class HomeFieldManager : MonoBehaviour {
    List<FieldMetadata> _metadatas;
    FieldMetadata _metadata;
    public FieldMetadata metadata {
        get { return _metadata; }
        set { _metadata = value; }
    }

    HomeField _field;
    public HomeField field {
        get { return _field; }
    }

    HeroModel _heroModel;

    public void Initialize () {
        _metadatas = Metadatas.GetMetadatas<FieldMetadata>().OrderBy(data => data.order).ToList();
    }

    public void CreateField (int heroLevel) {
        // Fields cycle with level: with 3 fields, levels 1, 4 and 7 pick the first and level 3
        // picks the third. The level must be at least 1, since level 0 gives index -1.
        metadata = _metadatas[(heroLevel -1) % _metadatas.Count];
        if (Debug.isDebugBuild) {
            Debug.Log("Create Field: " + metadata.title);
        }
        if (_field) {
            Destroy(_field.gameObject);
        }

        var prefab = Resources.Load<GameObject>("Home FIelds/" + metadata.title + " Field");
        var fieldInstance = Instantiate(prefab) as GameObject;

        fieldInstance.transform.parent = this.transform;
        fieldInstance.transform.localPosition = new Vector3(0, 0, 10);
        fieldInstance.transform.localScale = Vector3.one;

        // The instantiated prefab must have a HomeField on its root, which the field property then
        // exposes.
        _field = fieldInstance.GetComponent<HomeField>();
    }
}
