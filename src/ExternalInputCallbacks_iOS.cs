/*
 * Declares delegate signatures for the phases of an external key press, key receipt and press
 * force, wrapped in a block of suppressed warnings.
 */
#pragma warning disable 169
#pragma warning disable IDE1006


using AOT;
using UnityEngine;

public delegate void ExternalInputDidBeginPressForKey(KeyCode pressedKey);
public delegate void ExternalInputDidCancelPressForKey(KeyCode cancelledKey);
public delegate void ExternalInputDidChangePressForKey(KeyCode changedKey);
public delegate void ExternalInputDidEndPressForKey(KeyCode releasedKey);
public delegate void ExternalInputDidReceiveKey(KeyCode receivedKey);
/// <summary>
/// Unlike the others, this passes only a float force, with no KeyCode.
/// </summary>
public delegate void ExternalInputDidReceiveForceValue(float keyPressForce);

#pragma warning restore 169
#pragma warning restore IDE1006
