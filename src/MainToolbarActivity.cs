using UnityEngine;

/// <summary>
/// <c>MainToolbarActivity</c> class
/// </summary>
public class MainToolbarActivity : Activity
{
}
