/*
 * A component whose Init call renames its GameObject to "Wall".
 */
using UnityEngine;
public class Wall : MonoBehaviour
{
    public void Init()
    {
        this.name = "Wall";
    }
}
