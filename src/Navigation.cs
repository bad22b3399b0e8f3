/*
 * Keeps a static stack of screen names shared by every Navigation instance, so all menu buttons
 * push to and pop from one history; GetLast and GoBack throw on an empty stack.
 */
using System.Collections.Generic;
using UnityEngine;

public class Navigation : MonoBehaviour {
    static Stack<string> History = new Stack<string>();

    public string GetLast() {
        return History.Peek();
    }

    /// <summary>
    /// Lists from the top of the stack down, most recent first.
    /// </summary>
    public void PrintAll() {
        string stack = "STACK:";
        foreach (string pos in History) {
            stack += "\n" + pos;
        }

        Debug.Log(stack);
    }

    public void NavigateFurther(string current) {
        History.Push(current);
        Debug.Log("MEMORIZED!: " + current);
    }

    public string GoBack() {
         return History.Pop();
    }

    public void ClearHistory() {
        History.Clear();
    }
}
