using UnityEngine;
using System.Runtime.InteropServices;

//The Flurry analytics plugin example
public class FlurryManager : MonoBehaviour
{
	#if UNITY_IPHONE
	[DllImport ("__Internal", EntryPoint="_connect")]
	extern static void _connect(string appId);

	[DllImport ("__Internal", EntryPoint="_setUserId")]
	extern static void _setUserId(string uid);

	[DllImport ("__Internal", EntryPoint="_setAge")]
	extern static void _setAge(int age);

	[DllImport ("__Internal", EntryPoint="_setGender")]
	extern static void _setGender(string gender);

	[DllImport ("__Internal", EntryPoint="_logEvent")]
	extern static void _logEvent(string eventName, bool isTimed);

	[DllImport ("__Internal", EntryPoint="_logEventWihParams")]
	extern static void _logEventWihParams(string eventName, 
		string keys, string values, bool isTimed);

	[DllImport ("__Internal", EntryPoint="_endTimedEvent")]
	extern static void _endTimedEvent(string eventName, 
		string keys, string values);
	#endif

	public static void FlurryConnect(string appId)
	{
		#if UNITY_IPHONE
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			//The Flurry app will only be connected if the code is running on an iOS device
			Debug.Log("FLURRY INITIALIZING");
			_connect (appId);
		}
		#endif
	}
	
	public static void setUserId(string uid)
	{
		#if UNITY_IPHONE
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_setUserId(uid);
		}
		#endif
	}
	
	public static void setAge(int age)
	{
		#if UNITY_IPHONE
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_setAge(age);
		}
		#endif
	}
	
	public static void setGender(FlurryGender gender)
	{
		#if UNITY_IPHONE
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if(gender == FlurryGender.FEMALE)
			{
				_setGender("f");
			}
			else
			{
				_setGender("m");
			}
		}
		#endif
	}

	public static void logEvent(string eventName)
	{
		logEvent(eventName, false);
	}
	
	public static void logEvent(string eventName, bool isTimed)
	{
		#if UNITY_IPHONE
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_logEvent(eventName, isTimed);
		}
		#endif
	}
	
	//For this call you need to provide an array of strings
	//array[0] must be the parameter name and 
	//array[1] must be the parameter value...
	//array[2] is again the name and array[3] the associated value.
	public static void logTimedEventWihParams(string eventName, params string[] values)
	{
		#if UNITY_IPHONE
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			string valuesJoin = string.Empty;
			string keysJoin = string.Empty;
			bool isValue = false;
			
			for(int i = 0; i < values.Length; i++)
			{
				if(!isValue)
				{
					if(i != 0)
					{
						keysJoin += ",";
					}
					
					keysJoin += values[i];
					isValue = true;
				}
				else
				{
					if(i != 1)
					{
						valuesJoin += ",";
					}
					
					valuesJoin += values[i];
					isValue = false;
				}
			}
			
			_logEventWihParams(eventName, keysJoin, valuesJoin, true);
		}
		#endif
	}
	
	//For this call you need to provide an array of strings
	//array[0] must be the parameter name and 
	//array[1] must be the parameter value...
	//array[2] is again the name and array[3] the associated value.
	public static void logEventWihParams(string eventName, params string[] values)
	{
		#if UNITY_IPHONE
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			string valuesJoin = string.Empty;
			string keysJoin = string.Empty;
			bool isValue = false;
			
			for(int i = 0; i < values.Length; i++)
			{
				if(!isValue)
				{
					if(i != 0)
					{
						keysJoin += ",";
					}
					
					keysJoin += values[i];
					isValue = true;
				}
				else
				{
					if(i != 1)
					{
						valuesJoin += ",";
					}
					
					valuesJoin += values[i];
					isValue = false;
				}
			}
			
			_logEventWihParams(eventName, keysJoin, valuesJoin, false);
		}
		#endif
	}

	public static void endTimedEvent(string eventName, params string[] values)
	{
		#if UNITY_IPHONE
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			string valuesJoin = string.Empty;
			string keysJoin = string.Empty;
			bool isValue = false;
			
			for(int i = 0; i < values.Length; i++)
			{
				if(!isValue)
				{
					if(i != 0)
					{
						keysJoin += ",";
					}
					
					keysJoin += values[i];
					isValue = true;
				}
				else
				{
					if(i != 1)
					{
						valuesJoin += ",";
					}
					
					valuesJoin += values[i];
					isValue = false;
				}
			}
			
			_endTimedEvent(eventName, keysJoin, valuesJoin);
		}
		#endif
	}

}
