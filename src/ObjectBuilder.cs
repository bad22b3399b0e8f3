/*
 * Creates game objects by cloning the prefabs set in the inspector, with one build method for each
 * kind of object.
 */
using UnityEngine;
using System.Collections.Generic;
using PiratesNamespace;

public class ObjectBuilder : MonoBehaviour {
	public Captain captainPrefab;
	public Die_d6 die_d6Prefab;
	public ActionSequence actionSequencePrefab;
	public List<Coin> coinPrefabs;
	
	public Captain buildCaptain(CardColor c)
	{
		Captain cap = (Captain)Instantiate(captainPrefab);
		// init runs on the new clone, not on the prefab.
		cap.init(c);
		
		return cap;
	}
	
	public Die_d6 buildD6()
	{
		return (Die_d6) Instantiate(die_d6Prefab);
	}
	
	public ActionSequence buildActionSequence()
	{
		return (ActionSequence) Instantiate(actionSequencePrefab);
	}
	
	/// <summary>
	/// Values 1, 5 and 10 map to coinPrefabs entries 0, 1 and 2, so the list must hold those three
	/// prefabs in that order. Any other value returns null; for example, buildCoin(2) returns null.
	/// </summary>
	public Coin buildCoin(int value)
	{
		switch(value)
		{
			case 1: return (Coin) Instantiate(coinPrefabs[0]); ;
			case 5: return (Coin) Instantiate(coinPrefabs[1]); ;
			case 10: return (Coin) Instantiate(coinPrefabs[2]); ;
			default: return null;
		}
	}
}
