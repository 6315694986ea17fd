/*
 * Registers its widget with the nearest PositionToDepthContainer above it, which then sets the
 * widget's depth from its world height. onUpdateDepth is raised whenever that depth actually
 * changes.
 */
using UnityEngine;
using System;

public class PositionToDepth : MonoBehaviour
{
	public float imageBaseDepth;
	[HideInInspector] public UIWidget widget;
	[HideInInspector] public Transform cachedTransform;
	
	public event EventHandler<EventArgs> onUpdateDepth = delegate {};
	
	PositionToDepthContainer _container;
	
	void Awake ()
	{
		widget = GetComponent<UIWidget>();
		cachedTransform = transform;
	}
	
	void Start ()
	{
		Initialize();
	}
	
	/// <summary>
	/// World point imageBaseDepth units up the local y axis; the container sets depth from its y.
	/// </summary>
	public Vector3 position {
		get {
			return cachedTransform.TransformPoint(new Vector3(0f, imageBaseDepth, 0f));
		}
	}
	
	public int depth {
		get { return widget.depth; }
		set {
			var notify = widget.depth != value;
			widget.depth = value;
			if (notify) {
				onUpdateDepth(this, EventArgs.Empty);
			}
		}
	}
	
	public void Initialize ()
	{
		_container = GetComponentInParent<PositionToDepthContainer>();
		if (_container) {
			_container.Add(this);
		}
	}
	
	void OnEnable ()
	{
		// Back in the container after OnDisable took it out; the first time, Start adds it.
		if (_container != null) {
			_container.Add(this);
		}
	}
	
	void OnDisable ()
	{
		if (_container != null) {
			// Taken straight off the list without a refresh; the other items keep their depths.
			_container.list.Remove(this);
		}
	}
}
