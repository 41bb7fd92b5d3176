/*
 * Empty subclass of Activity that declares no members of its own.
 */
using UnityEngine;

public class GeometryVisorActivity_old : Activity
{
}
