using UnityEngine.Events;

/// <summary>
/// An event that a scene wires in the inspector.
/// </summary>
[System.Serializable]
public class CustomEvents : UnityEvent
{
}
