/*
 * Base for field items, holding the metadata and stored cache that subclasses read.
 */
using UnityEngine;

public class FieldItem : MonoBehaviour {

  private FieldItemMetadata _metadata;
  public FieldItemMetadata metadata {
    get { return _metadata; }
    set { _metadata = value; }
  }

  private FieldItemCache _cache;
  public FieldItemCache cache {
    get { return _cache; }
    set { _cache = value; }
  }
}
