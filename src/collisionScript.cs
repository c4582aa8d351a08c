using UnityEngine;

/// <summary>
/// On the chase's player: estToucher, set on reaching the finish, keeps the runner from winning.
/// </summary>
public class collisionScript : MonoBehaviour
{
    public bool estToucher;
}
