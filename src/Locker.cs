/*
 * Stays locked while any key is in the set. Keys are not counted, so two Locks with one key are
 * undone by a single Unlock.
 */
using System.Collections.Generic;
using System.Linq;

public class Locker
{
	HashSet<object> _keys = new HashSet<object>();
	object _defaultKey = new object();
	
	public bool isLocked { get { return _keys.Any(); } }
	
	public IEnumerable<object> keys { get { return _keys; } }
	
	public void Lock()
	{
		Lock(_defaultKey);
	}
	
	public void Lock(object key)
	{
		_keys.Add(key);
	}
	
	public void Unlock()
	{
		Unlock(_defaultKey);
	}
	
	public void Unlock(object key)
	{
		_keys.Remove(key);
	}
}
