/*
 * Prints a fixed Unity console message for each ad handler callback: not found, found and closed.
 */
using System;
using UnityEngine;

[Serializable]
public class WHandlerImpl : MonoBehaviour, WPresage.IADHandler
{
    /// <summary>
    /// The callbacks keep no state, so they can fire in any order.
    /// </summary>
    public void OnAdNotFound() => MonoBehaviour.print((object) "AD NOT FOUND : OGURY");

    public void OnAdFound() => MonoBehaviour.print((object) "AD FOUND : OGURY");

    public void OnAdClosed() => MonoBehaviour.print((object) "AD CLOSED : OGURY");
}
