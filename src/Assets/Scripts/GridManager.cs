/*
 * Builds the pathfinding grid at start-up from the scene's row objects. Each of the 11 rows
 * supplies 9 child tiles, which get grid indices and staggered row and column numbers and are
 * stored in map. After every tile is numbered, each tile builds its neighbours, and two seconds
 * later the gameplay manager disables the middle shelf colliders. resetGcostFcost clears per-tile
 * search costs and parents, and it depends on Start having filled map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GridManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it is assigned before the Start methods of objects loaded with it.
    /// </summary>
    public static GridManager instance;
    public List<GameObject> Rows;
    public GameplayManageScript _gameManage;
    /// <summary>
    /// Filled row by row in GridAdd, so map[r][c] is the tile with NeighBourX r and NeighBourY c:
    /// 11 lists of 9.
    /// </summary>
    public List<List<GameObject>> map = new List<List<GameObject>>();
    public GameObject[,] Tiles = new GameObject[11, 5];

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        GridAdd();
    }

    //Adding Tiles to Map as per row number and Column Number

    void GridAdd()
    {

        int a = 0;
        map = new List<List<GameObject>>();
        // i is the 1-based row number (1..11). j steps 1, 3, ..., 17, so each row takes exactly 9
        // children, indexed by a from 0 to 8.
        for (int i = 1; i < 12; i++)
        {
            List<GameObject> childList = new List<GameObject>();
            a = 0;
            for (int j = 1; j < 18; j += 2)
            {
                GameObject child = Rows[i - 1].transform.GetChild(a).gameObject;
                child.GetComponent<Tile>().NeighBourX = i - 1;
                child.GetComponent<Tile>().NeighBourY = a;
                a++;
                child.GetComponent<Tile>().RowNumber = i;
                // Odd rows get odd column numbers and even rows are shifted right by one, so the
                // rows interlock. For example, row 2 with j = 5 gives ColumnNumber 6.
                if (i % 2 != 0)
                {
                    child.GetComponent<Tile>().ColumnNumber = j;
                }
                else
                {
                    child.GetComponent<Tile>().ColumnNumber = j + 1;
                }

                childList.Add(child);
            }
            map.Add(childList);
        }

        GenerateNeighbours();
    }

    public void resetGcostFcost()
    {
        // The loop bound is Rows.Count but it indexes map, so map must already hold at least that
        // many rows; GridAdd adds 11, each with 9 tiles.
        for (int i = 0; i < Rows.Count; i++)
        {
            for (int j = 0; j < 9; j++)
            {
                map[i][j].GetComponent<Tile>().g_cost = 0;
                map[i][j].GetComponent<Tile>().f_cost = 0;
                map[i][j].GetComponent<Tile>().h_cost = 0;
                map[i][j].GetComponent<Tile>().parent = null;
            }
        }
    }

    void GenerateNeighbours()
    {
        // All tiles already carry their numbers from GridAdd, so no generateNeighbors call sees an
        // unnumbered tile.
        for (int k = 0; k < 11; k++)
        {
            for (int l = 0; l < 9; l++)
            {
                map[k][l].GetComponent<Tile>().NeighBourX = k;
                map[k][l].GetComponent<Tile>().NeighBourY = l;
                map[k][l].GetComponent<Tile>().generateNeighbors();
            }
        }
        StartCoroutine(collidedisable());
    }

    IEnumerator collidedisable()
    {
        yield return new WaitForSeconds(2f);
        _gameManage.MidShelfColliderDisable();
    }
    // Update is called once per frame
    void Update()
    {

    }
}
