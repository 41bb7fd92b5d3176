using UnityEngine;

/// <summary>
/// Has no members; nothing creates or reads it.
/// </summary>
public class Formula {
}
