using UnityEngine;

/// <summary>
/// A player object the camera can follow.
/// </summary>
public interface ICamTarget
{
    GameObject CamTarget();
}
