using UnityEngine;

/// <summary>
/// Sits on each board cell. CellUniqueID is the cell's place among the children of G_Cells, from 1.
/// </summary>
public class CellController : MonoBehaviour
{
    public int CellUniqueID;
}
