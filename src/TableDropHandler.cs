/*
 * Passes drops on this object to its Table and records in hasDragOn whether a dragged object is
 * currently over it.
 */
using UnityEngine;
using PiratesNamespace;

public class TableDropHandler : MonoBehaviour, DropHandler
{
	public Table table;

	GameObject DropHandler.gameObject
	{
		get {
			return base.gameObject;
		}
	}
	
	public bool handleDrop(GameObject g)
	{
		return table.handleDrop(g);
	}
	
	#region DropHandler implementation
	
	public bool hasDragOn {
		get;
		private set;
	}
	
	public void handleDragEnter(GameObject g)
	{
		this.hasDragOn = true;
	}
	
	public void handleDragExit(GameObject g)
	{
		this.hasDragOn = false;
	}
	
	#endregion
}
