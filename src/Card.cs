using UnityEngine;
using PiratesNamespace;
using System;

[System.Serializable]
public abstract class Card : MonoBehaviour, DropHandler
{    
    public int id; //used as an identifier to tell the Card apart from other copies of itself
    public int count; //used to display the value of the card in TextMesh
    public Player owner;
	public int PopupMatNum;
	public GameObject Shadow;
    public bool liftShadowUp = false;
    
    public abstract string getDragHint();
    
    //Get type of card as <Type>, subclasses override this to return correct result.
    public virtual CardType Type { get { return CardType.Ship; } }

    public virtual CardData ToStruct()
    {
        return new CardData {Id=this.id, Type=this.Type};
    }

	void Update()
	{
		// Update shadow position and rotation
		if(Shadow != null)
		{
            Bounds gameSpaceBounds = GameManager.instance.MainTable.GameSpace.collider.bounds;
			float newHeight = gameSpaceBounds.max.y;

            if (owner != null && !liftShadowUp)
			{
				newHeight = GameManager.instance.MainTable.floor.collider.bounds.max.y;
			}

			newHeight = (newHeight + transform.position.y) / 2;

	        Shadow.transform.rotation = transform.rotation;
	        Shadow.transform.position = new Vector3(transform.position.x, newHeight, transform.position.z);
		}
	}
	
	public void initCard()
	{
	}
	
    public void destroy()
    {
        ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
        seq.Add(new Destruction(this, false, iTween.EaseType.spring, iTween.EaseType.easeInQuad, 1.0f));
        seq.Play();
    }

    public bool hasDragOn {
        get;
        protected set;
    }
    
    public virtual bool handleDrop(GameObject g)
    {
        return false;
    }

    public virtual void handleDragEnter(GameObject g)
    {
        hasDragOn = true;
    }
    
    public virtual void handleDragExit(GameObject g)
    {
        hasDragOn = false;
        if (owner != null && !owner.Fleet.hasDragOn)
        {
            owner.Fleet.handleDragExit(g);
        }
    }

    GameObject DropHandler.gameObject {
        get {
            return gameObject;
        }
    }
}
