using UnityEngine;

/// <summary>
/// Has no members; nothing in the code shown here creates or reads it.
/// </summary>
public class Formula {
}
