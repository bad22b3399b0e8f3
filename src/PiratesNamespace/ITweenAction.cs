/*
 * Playing runs the inherited action delegate when one is set.
 */
using UnityEngine;

namespace PiratesNamespace
{
 public class ITweenAction : SimpleAction
	{
		public override void Play ()
		{
			if(action!=null)
			{action();}	
		}
	}
}
