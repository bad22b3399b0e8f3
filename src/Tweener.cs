/*
 * Static helpers that animate a GameObject's position, rotation and scale through iTween. Each
 * part starts as its own tween with the same duration and delay, so the parts run side by side and
 * finish together. Every public method builds one Hashtable and fills it through a private Fill
 * helper. It then launches an iTween call and refills the same table for the next call. Each Fill
 * helper clears the table first, so a key added by hand between calls lasts only until the next
 * fill. Only the scale tween can carry a completion callback, which names a method to run when the
 * animation ends.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Holds only static methods, so callers use them without an instance even though the class derives
/// from MonoBehaviour.
/// </summary>
public class Tweener : MonoBehaviour 
{
    #region Triggerable Tweeners -> Tweens another object
    /// <summary>
    /// Tweens the object from it current position to where it is has to go, with scaling in the possibility of triggering events
    /// </summary>
    /// <param name="objToTween">The gameobject to tween</param>
    /// <param name="position">position to tween to</param>
    /// <param name="rotAbout">rotation to rotate by</param>
    /// <param name="scale">scale to tween to</param>
    /// <param name="posEaseType">the ease type for position</param>
    /// <param name="rotEaseType">the ease type for rotation</param>
    /// <param name="scaleEaseType">the ease type for scaling</param>
    /// <param name="animLength">how long should this tween take</param>
    /// <param name="delay">If we need to delay this tween</param>
    /// <param name="nextTrigger">we can set trigger to initiate a tween on the completion of this tween</param>
    /// <param name="tweenManager">What los the tween manager associated with this object once again only required if we are forcing another object to tween</param>
    /// <param name="nextTweenName">Name of the tween switch to tween on nexttrigger</param>
    public static void TweenObject(GameObject objToTween, Vector3 position, Vector3 rotAbout, float scale = 1.0f, iTween.EaseType posEaseType = iTween.EaseType.easeInOutSine, iTween.EaseType rotEaseType = iTween.EaseType.easeInOutSine, iTween.EaseType scaleEaseType = iTween.EaseType.easeInOutSine, float animLength = 1.0f, float delay = 0, bool nextTrigger = false, GameObject tweenManager = null, string nextTweenName = null, params string [] nextTweenParms)
	{
        // Create a hashtable for the tween
        Hashtable ht = new Hashtable();
        // The move to parameters
        FillMoveHT(ht, position, animLength, delay, posEaseType);
        // We move the object
        iTween.MoveTo(objToTween, ht);

        // We rotate the object by the given rotation
        FillRotateHT(ht, rotAbout, animLength, delay, rotEaseType);
        // We rotate the object
        iTween.RotateBy(objToTween, ht);
        // RotateBy above reads x, y and z as fractions of a full turn added to the current
        // rotation, so rotAbout (0, 0.25, 0) turns the object 90 degrees about y. The callback is
        // attached only when nextTrigger is true and tweenManager is non-null. If either is
        // missing, the scale tween runs with no completion handler even when nextTweenName is set.
        if (nextTrigger && tweenManager != null)
        {
             // Passing true makes FillScaleHT add oncomplete and oncompleteparams, so iTween calls
             // the method named by nextTweenName on objToTween when scaling ends. Move and
             // rotation share the same time and delay, so this happens as the whole animation
             // finishes.
             FillScaleHT(ht, scale, animLength, delay, scaleEaseType, true, nextTweenName, nextTweenParms);
        }
        else
        {
            // we scale the object size
            FillScaleHT(ht, scale, animLength, delay, scaleEaseType);
        }
         // ScaleTo targets localScale, so the float becomes the same factor on every axis: scale 2
         // ends at localScale (2, 2, 2) relative to the parent.
         iTween.ScaleTo(objToTween, ht);
    }

    /// <summary>
    /// Tweens the object from it current position to where it is has to go, with scaling in the possibility of triggering events
    /// </summary>
    /// <param name="objToTween">The gameobject to tween</param>
    /// <param name="position">position to tween to</param>
    /// <param name="rotAbout">rotation to rotate by</param>
    /// <param name="scale">scale to tween to</param>
    /// <param name="posEaseType">the ease type for position</param>
    /// <param name="rotEaseType">the ease type for rotation</param>
    /// <param name="scaleEaseType">the ease type for scaling</param>
    /// <param name="animLength">how long should this tween take</param>
    /// <param name="delay">If we need to delay this tween</param>
    /// <param name="nextTrigger">we can set trigger to initiate a tween on the completion of this tween</param>
    /// <param name="tweenManager">What los the tween manager associated with this object once again only required if we are forcing another object to tween</param>
    /// <param name="nextTweenName">Name of the tween switch to tween on nexttrigger</param>
    public static void TweenObjectLocal(GameObject objToTween, Vector3 position, Vector3 rotAbout, float scale = 1.0f, iTween.EaseType posEaseType = iTween.EaseType.easeInOutSine, iTween.EaseType rotEaseType = iTween.EaseType.easeInOutSine, iTween.EaseType scaleEaseType = iTween.EaseType.easeInOutSine, float animLength = 1.0f, float delay = 0, bool nextTrigger = false, GameObject tweenManager = null, string nextTweenName = null, params string[] nextTweenParms)
	{
        // Create a hashtable for the tween
        Hashtable ht = new Hashtable();
        // The move to parameters
        FillMoveHT(ht, position, animLength, delay, posEaseType);
        // Makes MoveTo treat position as a localPosition target relative to the parent. It is
        // added after FillMoveHT because that helper clears the table. FillRotateHT clears it
        // again, so the rotation and scale that follow are built without it.
        ht.Add("islocal", true);
        // We move the object
        iTween.MoveTo(objToTween, ht);
		
		// We rotate the object by the given rotation
		FillRotateHT(ht, rotAbout, animLength, delay, rotEaseType);
		// We rotate the object
		iTween.RotateBy(objToTween, ht);

        // Set the scaling location
        if (nextTrigger && tweenManager != null)
        {
            // As in TweenObject, the callback goes only on the scale tween and only when
            // nextTrigger is set and tweenManager is non-null.
            FillScaleHT(ht, scale, animLength, delay, scaleEaseType, true, nextTweenName, nextTweenParms);
        }
        else
        {
            // we scale the object size
            FillScaleHT(ht, scale, animLength, delay, scaleEaseType);
        }
		// No islocal key is needed for scaling, because the ScaleTo target is localScale either
		// way.
		iTween.ScaleTo(objToTween, ht);
	}
	
	/// <summary>
	/// Tweens the object to absolute coordinates,with scaling in the possibility of triggering events
	/// </summary>
	/// <param name="objToTween">The gameobject to tween</param>
    /// <param name="position">position to tween to</param>
    /// <param name="rotTo">rotation to tween to</param>
    /// <param name="scale">scale to tween to</param>
    /// <param name="posEaseType">the ease type for position</param>
    /// <param name="rotEaseType">the ease type for rotation</param>
    /// <param name="scaleEaseType">the ease type for scaling</param>
    /// <param name="animLength">how long should this tween take</param>
    /// <param name="delay">If we need to delay this tween</param>
    /// <param name="nextTrigger">we can set trigger to initiate a tween on the completion of this tween</param>
    /// <param name="tweenManager">What los the tween manager associated with this object once again only required if we are forcing another object to tween</param>
    /// <param name="nextTweenName">Name of the tween switch to tween on nexttrigger</param>
    public static void TweenObjectTo(GameObject objToTween, Vector3 position, Vector3 rotTo, float scale = 1.0f, iTween.EaseType posEaseType = iTween.EaseType.easeInOutSine, iTween.EaseType rotEaseType = iTween.EaseType.easeInOutSine, iTween.EaseType scaleEaseType = iTween.EaseType.easeInOutSine, float animLength = 1.0f, float delay = 0, bool nextTrigger = false, GameObject tweenManager = null, string nextTweenName = null, params string[] nextTweenParms)
	{
		// Create a hashtable for the tween
		Hashtable ht = new Hashtable();
		// The move to parameters
        FillMoveHT(ht, position, animLength, delay, posEaseType);
		// We move the object
		iTween.MoveTo(objToTween, ht);

		// We rotate the object to the given rotation
		FillRotateHT(ht, rotTo, animLength, delay, rotEaseType);
		// We rotate the object
		iTween.RotateTo(objToTween, ht);

        // Set the scaling location
        if (nextTrigger && tweenManager != null)
        {
            // Rotation above used RotateTo, so rotTo is a target in Euler degrees, not a turn
            // fraction as in TweenObject. The same nextTrigger and tweenManager rule decides
            // whether a callback is added.
            FillScaleHT(ht, scale, animLength, delay, scaleEaseType, true, nextTweenName, nextTweenParms);
        }
        else
        {
            // we scale the object size
            FillScaleHT(ht, scale, animLength, delay, scaleEaseType);
        }
		// Move, rotation and scale all wait delay seconds and then last animLength seconds, so
		// with the defaults all three end one second after the call.
		iTween.ScaleTo(objToTween, ht);
	}
    #endregion
	
	/// <summary>
	/// Tweens the object over an interval without scaling ability
	/// </summary>
	/// <param name='objToTween'>
	/// The gameobject to tween.
	/// </param>
	/// <param name='position'>
	/// Position to tween to.
	/// </param>
	/// <param name='rotTo'>
	/// rotation to tween to.
	/// </param>
	/// <param name='posEaseType'>
	/// the ease type for position
	/// </param>
	/// <param name='rotEaseType'>
	/// the ease type for rotation
	/// </param>
	/// <param name='animLength'>
	/// how long should this tween take
	/// </param>
	/// <param name='delay'>
	/// if we need to delay this tween
	/// </param>
	public static void TweenObjectNoScale(GameObject objToTween, Vector3 position, Vector3 rotTo, iTween.EaseType posEaseType = iTween.EaseType.easeInOutSine, iTween.EaseType rotEaseType = iTween.EaseType.easeInOutSine, float animLength = 1.0f, float delay = 0)
	{
		// Create a hashtable for the tween
		Hashtable ht = new Hashtable();
		// The move to parameters
        FillMoveHT(ht, position, animLength, delay, posEaseType);
		// We move the object
		iTween.MoveTo(objToTween, ht);
		
		// We rotate the object to the given rotation
		FillRotateHT(ht, rotTo, animLength, delay, rotEaseType);
		// We rotate the object
		iTween.RotateTo(objToTween, ht);
	}
	
	/// <summary>
	/// Tweens the object in absolute cooridnates without scaling ability
	/// </summary>
	/// <param name='objToTween'>
	/// The gameobject to tween.
	/// </param> 
	/// <param name='position'>
	/// Position to tween to.
	/// </param>
	/// <param name='rotTo'>
	/// rotation to rotate by.
	/// </param>
	/// <param name='posEaseType'>
	/// the ease type for position
	/// </param>
	/// <param name='rotEaseType'>
	/// the ease type for rotation
	/// </param>
	/// <param name='animLength'>
	/// how long should this tween take
	/// </param>
	/// <param name='delay'>
	/// if we need to delay this tween
	/// </param>
	public static void TweenObjectNoScaleTo(GameObject objToTween, Vector3 position, Vector3 rotTo, iTween.EaseType posEaseType = iTween.EaseType.easeInOutSine, iTween.EaseType rotEaseType = iTween.EaseType.easeInOutSine, float animLength = 1.0f, float delay = 0)
	{
		// Create a hashtable for the tween
		Hashtable ht = new Hashtable();
		// The move to parameters
        FillMoveHT(ht, position, animLength, delay, posEaseType, false);
		// We move the object
		iTween.MoveTo(objToTween, ht);
		
		// We rotate the object by the given rotation
		FillRotateHT(ht, rotTo, animLength, delay, rotEaseType);
		// We rotate the object
		iTween.RotateBy(objToTween, ht);
	}

    /// <summary>
    /// Tweens the object to absolute coordinates with a scale per axis, with the possibility of triggering events
    /// </summary>
    /// <param name="objToTween">The gameobject to tween</param>
    /// <param name="position">position to tween to</param>
    /// <param name="rotTo">rotation to tween to</param>
    /// <param name="scale">scale to tween to</param>
    /// <param name="posEaseType">the ease type for position</param>
    /// <param name="rotEaseType">the ease type for rotation</param>
    /// <param name="scaleEaseType">the ease type for scaling</param>
    /// <param name="animLength">how long should this tween take</param>
    /// <param name="delay">If we need to delay this tween</param>
    /// <param name="nextTrigger">we can set trigger to initiate a tween on the completion of this tween</param>
    /// <param name="tweenManager">The tween manager associated with this object, only required if we are forcing another object to tween</param>
    /// <param name="nextTweenName">Name of the tween switch to tween on nexttrigger</param>
    public static void TweenObjectTo(GameObject objToTween, Vector3 position, Vector3 rotTo, Vector3 scale, iTween.EaseType posEaseType = iTween.EaseType.easeInOutSine, iTween.EaseType rotEaseType = iTween.EaseType.easeInOutSine, iTween.EaseType scaleEaseType = iTween.EaseType.easeInOutSine, float animLength = 1.0f, float delay = 0, bool nextTrigger = false, GameObject tweenManager = null, string nextTweenName = null, params string[] nextTweenParms)
    {
        // Create a hashtable for the tween
        Hashtable ht = new Hashtable();
        // The move to parameters
        FillMoveHT(ht, position, animLength, delay, posEaseType);
        // We move the object
        iTween.MoveTo(objToTween, ht);

        // We rotate the object to the given rotation
        FillRotateHT(ht, rotTo, animLength, delay, rotEaseType);
        // We rotate the object
        iTween.RotateTo(objToTween, ht);

        // Set the scaling location
        if (nextTrigger && tweenManager != null)
        {
            // This goes to the Vector3 overload of FillScaleHT, so each axis gets its own target:
            // scale (2, 1, 1) stretches only along x.
            FillScaleHT(ht, scale, animLength, delay, scaleEaseType, true, nextTweenName, nextTweenParms);
        }
        else
        {
            // we scale the object size
            FillScaleHT(ht, scale, animLength, delay, scaleEaseType);
        }
        // The callback, when present, fires once this per-axis scale reaches its target.
        iTween.ScaleTo(objToTween, ht);
    }

    #region Non-Tigger Tweeners
    /// <summary>
	/// Tweens the object into the local position without triggering any new tween
	/// </summary>
    /// <param name="objToTween">The gameobject to tween</param>
    /// <param name="position">position to tween to</param>
    /// <param name="rotTo">rotation to tween to</param>
    /// <param name="scale">scale to tween to</param>
    /// <param name="posEaseType">the ease type for position</param>
    /// <param name="rotEaseType">the ease type for rotation</param>
    /// <param name="scaleEaseType">the ease type for scaling</param>
    /// <param name="animLength">how long should this tween take</param>
    /// <param name="delay">If we need to delay this tween</param>
    public static void TweenObjectToLocal(GameObject objToTween, Vector3 position, Vector3 rotTo, Vector3 scale, iTween.EaseType posEaseType = iTween.EaseType.easeInOutSine, iTween.EaseType rotEaseType = iTween.EaseType.easeInOutSine, iTween.EaseType scaleEaseType = iTween.EaseType.easeInOutSine, float animLength = 1.0f, float delay = 0, bool nextTrigger = false, GameObject tweenManager = null, string nextTweenName = null, params string[] nextTweenParms)
    {
        // Create a hashtable for the tween
        Hashtable ht = new Hashtable();
        // The move to parameters
        FillMoveHT(ht, position, animLength, delay, posEaseType, false);
        // Added after FillMoveHT so the clear inside that helper does not drop it. It makes
        // position a localPosition target.
        ht.Add("islocal", true);
        // We move the object
        iTween.MoveTo(objToTween, ht);

        // We rotate the object to the given rotation
        FillRotateHT(ht, rotTo, animLength, delay, rotEaseType, false);
        // Added again because FillRotateHT cleared the table. Here it makes rotTo a local Euler
        // angle target instead of a world rotation.
        ht.Add("islocal", true);
        // We rotate the object
        iTween.RotateTo(objToTween, ht);

        // Set the scaling location
        if (nextTrigger && tweenManager != null)
        {
            // The completion callback is still attached here whenever nextTrigger is true and
            // tweenManager is non-null.
            FillScaleHT(ht, scale, animLength, delay, scaleEaseType, true, nextTweenName, nextTweenParms);
        }
        else
        {
            // we scale the object size
            FillScaleHT(ht, scale, animLength, delay, scaleEaseType);
        }
        // The scale table carries no islocal key, because FillScaleHT cleared it and scaling works
        // on localScale anyway.
        iTween.ScaleTo(objToTween, ht);
    }
    #endregion

    #region Private Helper functions
    /// <summary>
    /// Writes iTween's move arguments: target x, y and z, duration in seconds, start delay and
    /// ease. With onComplete true it also names a method to call when the move ends and the strings
    /// to pass to it.
    /// </summary>
    private static void FillMoveHT(Hashtable ht, Vector3 position, float length, float delay, iTween.EaseType easeType, bool onComplete = false, string nextTween = null, params string[] nextTweenParms)
	{
        // Clearing first lets callers reuse one table across tweens. Without it, Hashtable.Add
        // would throw on the keys that the previous fill already wrote.
        ht.Clear();
		// Set the movement location
		ht.Add( "x", position.x );
	    // Coordinates are stored as separate floats, so MoveTo gets a full target of three axes
	    // from a single Vector3.
	    ht.Add( "y", position.y );
		ht.Add( "z", position.z );
		// Amount of time it takes to move
		ht.Add( "time", length);
		// Wait before we move
		ht.Add( "delay", delay );
		// The ease type of the move
		ht.Add( "easetype", easeType );
		// Add the next tween when the move is complete
		if(onComplete)
		{
			// nextTween defaults to null, so the key can be present with a null value when a
			// caller sets onComplete without a name.
			ht.Add( "oncomplete", nextTween);
			// The params array is stored as one object, so the whole string array reaches the
			// callback as its single argument.
			ht.Add( "oncompleteparams", nextTweenParms );
		}
	}
	
	/// <summary>
	/// Same layout as FillMoveHT, but for rotation. The caller's choice of RotateTo or RotateBy
	/// decides whether x, y and z are Euler degrees or turn fractions.
	/// </summary>
	private static void FillRotateHT(Hashtable ht, Vector3 rotation, float length, float delay, iTween.EaseType easeType, bool onComplete = false, string nextTween = null, params string[] nextTweenParms)
	{
		// Removes the move arguments left in the shared table, including any islocal key the
		// caller added after FillMoveHT.
		ht.Clear();
		// Set the rotation 
		ht.Add("x", rotation.x);
		// Angles are stored as separate floats, which lets one table serve both RotateTo and
		// RotateBy.
		ht.Add("y", rotation.y);
		ht.Add("z", rotation.z);
		// Set how long it should should take to rotate
		ht.Add( "time", length);
		// Wait before rotating
		ht.Add( "delay", delay );
		// The purpose of this tweening must be set
		ht.Add( "easetype", easeType );
		// Add the next tween when the rotation is complete
		if(onComplete)
		{
			// As in the move helper, this names the method to run when the rotation ends.
			ht.Add( "oncomplete", nextTween);
			ht.Add( "oncompleteparams", nextTweenParms );
		}
	}
	
	/// <summary>
	/// Writes one uniform factor to all three axes: scale 0.5 targets (0.5, 0.5, 0.5), and scale 0
	/// shrinks the object to nothing.
	/// </summary>
	private static void FillScaleHT(Hashtable ht, float scale, float length, float delay, iTween.EaseType easeType, bool onComplete = false, string nextTween = null, params string[] nextTweenParms)
	{
		// Removes the rotation arguments so the scale tween does not pick up rotation values from
		// the shared table.
		ht.Clear();
		// Set the size
		ht.Add("x", scale);
		// y and z repeat the same factor, which keeps the object's proportions during the tween.
		ht.Add("y", scale);
		ht.Add("z", scale);
		// time to scale
		ht.Add( "time", length);
		// Wait
		ht.Add( "delay", delay );
		// Purpose of this tween
		ht.Add( "easetype", easeType );        
        // Add the next tween when the scaling is complete
        if(onComplete)
		{
			// This is the path the public methods use for chaining: the named method runs once
			// scaling finishes.
			ht.Add( "oncomplete", nextTween);
			ht.Add( "oncompleteparams", nextTweenParms );
		}
	}

    /// <summary>
    /// Per-axis variant, chosen by overload resolution when the caller passes a Vector3 scale. It
    /// otherwise writes the same keys as the float version.
    /// </summary>
    private static void FillScaleHT(Hashtable ht, Vector3 scale, float length, float delay, iTween.EaseType easeType, bool onComplete = false, string nextTween = null, params string[] nextTweenParms)
    {
        // Cleared for the same reason as in the float overload: the table still holds the rotation
        // keys.
        ht.Clear();
        // Set the size
        ht.Add("x", scale.x);
        // Each axis takes its own component, so scale (1, 0, 1) flattens the object along y only.
        ht.Add("y", scale.y);
        ht.Add("z", scale.z);
        // time to scale
        ht.Add("time", length);
        // Wait
        ht.Add("delay", delay);
        // Purpose of this tween
        ht.Add("easetype", easeType);
        // Add the next tween when the scaling is complete
        if (onComplete)
        {
            // Only added when onComplete is true. Otherwise the scale tween ends without invoking
            // anything.
            ht.Add("oncomplete", nextTween);
            ht.Add("oncompleteparams", nextTweenParms);
        }
    }
    #endregion
}
