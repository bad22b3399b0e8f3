/*
 * Pushes one shared set of soft joint limits, and optionally one mass, onto every
 * ConfigurableJoint and Rigidbody in this object and its children. The values are applied in Start
 * and again on every Update, so inspector edits made while playing reach all joints on the next
 * frame.
 */
using System;
using UnityEngine;

public class ChainsParameters : MonoBehaviour {

    /// <summary>
    /// Inspector-editable mirror of the four SoftJointLimit values; ConvertToJointLimits copies
    /// each field one to one into a new struct.
    /// </summary>
    [Serializable]
    public class JointLimit
    {
        public float Limit;
        public float Bounciness;
        public float Spring;
        public float Damper;
    }
    public JointLimit LinearLimit;
    public JointLimit LowAngularXLimit;
    public JointLimit HighAngularXLimit;
    public JointLimit AngularYLimit;
    public JointLimit AngularZLimit;
    public float Mass;

    // Use this for initialization
    void Start () {
        ChangeParameters();
	}
	
	// Update is called once per frame
	void Update () {
        ChangeParameters();
	}

    private void ChangeParameters()
    {
        ConfigurableJoint[] joints = GetComponentsInChildren<ConfigurableJoint>();
        foreach(ConfigurableJoint joint in joints)
        {
            joint.linearLimit = ConvertToJointLimits( LinearLimit );
            joint.lowAngularXLimit = ConvertToJointLimits(LowAngularXLimit);
            joint.highAngularXLimit = ConvertToJointLimits(HighAngularXLimit);
            joint.angularYLimit = ConvertToJointLimits(AngularYLimit);
            joint.angularZLimit = ConvertToJointLimits(AngularZLimit);
        }

        // A Mass of zero or less leaves each body's own mass untouched.
        if(Mass > 0)
        {
            Rigidbody[] bodies = GetComponentsInChildren<Rigidbody>();
            foreach (Rigidbody body in bodies)
            {
                body.mass = Mass;
            }
        }
    }

    private SoftJointLimit ConvertToJointLimits(JointLimit limit)
    {
        return new SoftJointLimit { limit = limit.Limit, bounciness = limit.Bounciness, spring = limit.Spring, damper = limit.Damper };
    }
}
