/*
 * Moves the player across a grid of Tile objects using an A* search, then walks the found path
 * tile by tile. FindPath expands tiles from currentTile, or from startTile on the first call,
 * keeping OpenList and CloseList and storing g_cost, f_cost and parent on each Tile. When the
 * target is taken from the open list, ReturnPath collects the route into ShortestPath and starts
 * the FollowPath coroutine. FollowPath feeds waypoints to Update, which moves the transform, and
 * at the end clears the lists, resets the grid costs and returns to the idle animation. Direction
 * changes select the walk animation, the sprite flip and the carried plate positions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;




public class PlayerMove : MonoBehaviour
{
    private GameplayManageScript _gameplayManager;

    /// <summary>
    /// Units per second passed to Vector3.MoveTowards in Update.
    /// </summary>
    public float MoveSpeed = 7;
    GridManager _gridManager;
    public bool isMoving;
    SpriteRenderer spriteRenderer;
    public bool pathTraverseComplete;
    /// <summary>
    /// Tile the player stands on; it is null until the first FindPath, which then starts from
    /// startTile.
    /// </summary>
    public GameObject currentTile;
    public GameObject TargetTile;
    public GameObject startTile;
    /// <summary>
    /// These lists persist between calls. All three are cleared when a walk finishes, and CloseList
    /// is also cleared when a search fails.
    /// </summary>
    public List<GameObject> OpenList;
    public List<GameObject> CloseList;
    public List<GameObject> ShortestPath;
    public GameObject CurrentTarget;
    bool PathComplete;
    public PlayerAnimationScript _playerAnim;
    int targetIndex = 0;
    /// <summary>
    /// Last tile reached. It is the fallback for currentTile when a search fails, and the from tile
    /// when choosing the animation direction.
    /// </summary>
    public GameObject LastNode;
    public GameObject NextNode;
    bool movingStart = false;
    Vector3 currentWaypoint;
    /// <summary>
    /// 1 when moving to a lower row number and 2 when moving to a higher one; it picks the plate
    /// offsets in setItemsPosDuringMove.
    /// </summary>
    int AnimationDirectionType;
    public GameObject Plate1;
    public GameObject Plate2;
    void Start()
    {
        spriteRenderer = transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();

        _gridManager = FindObjectOfType<GridManager>();
        _gameplayManager = FindObjectOfType<GameplayManageScript>();
        LastNode = currentTile;
    }

    void Update()
    {
        // Moves only while FollowPath has set movingStart; FollowPath checks arrival each frame
        // against the same waypoint.
        if (movingStart)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, currentWaypoint, MoveSpeed * Time.deltaTime);
        }


    }

    void FixedUpdate()
    {

        // Lower sprites draw in front. The y value is truncated to an int first and then negated,
        // e.g. -2.4 becomes -2 and then 2.
        spriteRenderer.sortingOrder = (int)Camera.main.ViewportToWorldPoint(spriteRenderer.bounds.min).y * -1;
    }
    /// <summary>
    /// True when the target differs from the tile the player is on.
    /// </summary>
    public bool ChecktargetTile(GameObject TargetObject)
    {
        if (TargetObject == currentTile)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    public void FindPath(GameObject TargetObj, GameObject current)
    {

        TargetTile = TargetObj;

        CurrentTarget = current;
        // First search: the start tile gets g_cost 0 and an f_cost equal to its heuristic, since
        // no cost has been spent yet.
        if (currentTile == null)
        {
            currentTile = startTile;
            LastNode = startTile;
            startTile.GetComponent<Tile>().g_cost = 0;
            startTile.GetComponent<Tile>().f_cost = startTile.GetComponent<Tile>().g_cost + HScore(startTile);
            OpenList.Add(currentTile);
            // The loop ends once the target has been taken from the open list; the target itself
            // is never added to the closed list.
            while (currentTile != TargetTile)
            {
                currentTile = GetLowestF_Score();
                // An empty open list means no path exists. The player stays at LastNode, isMoving
                // is cleared and the closed list is dropped.
                if (currentTile == null)
                {
                    currentTile = LastNode;
                    isMoving = false;
                    CloseList.Clear();
                    return;
                }
                if (currentTile != TargetTile)
                {
                    OpenList.Remove(currentTile);
                    CloseList.Add(currentTile);

                }
                if (currentTile == TargetTile)
                {

                    Debug.Log("TargetReached");
                    // Builds the path and starts the walk; the neighbour loop below still runs for
                    // the target before the while condition ends the search.
                    ReturnPath(TargetTile);
                }

                foreach (GameObject NeighbourNode in currentTile.GetComponent<Tile>().neighbors)
                {
                    if (!NeighbourNode.GetComponent<Tile>().Walkable)
                    {
                        continue;
                    }
                    if (CloseList.Contains(NeighbourNode))
                    {
                        continue;
                    }

                    // Every step costs 10, matching HScore's scale of 10 per tile.
                    int CostToNeighbour = currentTile.GetComponent<Tile>().g_cost + 10;
                    if (!OpenList.Contains(NeighbourNode))
                    {
                        NeighbourNode.GetComponent<Tile>().g_cost = CostToNeighbour;
                        NeighbourNode.GetComponent<Tile>().f_cost = NeighbourNode.GetComponent<Tile>().g_cost + HScore(NeighbourNode);
                        NeighbourNode.GetComponent<Tile>().parent = currentTile;
                        OpenList.Add(NeighbourNode);
                        // Green marks tiles added to the open list, grey marks expanded tiles and
                        // yellow marks the final path.
                        NeighbourNode.GetComponent<Renderer>().material.color = Color.green;
                    }
                    else if (CostToNeighbour < NeighbourNode.GetComponent<Tile>().g_cost)
                    {
                        // A cheaper route to a tile already on the open list replaces that tile's
                        // cost and parent.
                        NeighbourNode.GetComponent<Tile>().g_cost = CostToNeighbour;
                        NeighbourNode.GetComponent<Tile>().f_cost = NeighbourNode.GetComponent<Tile>().g_cost + HScore(NeighbourNode);
                        NeighbourNode.GetComponent<Tile>().parent = currentTile;



                    }
                }
                currentTile.GetComponent<Renderer>().material.color = Color.grey;
            }
        }
        else
        {
            // Later searches start from the current tile without resetting its g_cost or f_cost;
            // the rest of the loop matches the first-search branch.
            OpenList.Add(currentTile);
            while (currentTile != TargetTile)
            {
                currentTile = GetLowestF_Score();
                if (currentTile == null)
                {
                    currentTile = LastNode;
                    isMoving = false;
                    CloseList.Clear();
                    return;
                }

                if (currentTile != TargetTile)
                {
                    OpenList.Remove(currentTile);
                    CloseList.Add(currentTile);

                }
                if (currentTile == TargetTile)
                {
                    ReturnPath(TargetTile);
                }

                foreach (GameObject NeighbourNode in currentTile.GetComponent<Tile>().neighbors)
                {
                    if (!NeighbourNode.GetComponent<Tile>().Walkable)
                    {
                        continue;
                    }
                    if (CloseList.Contains(NeighbourNode))
                    {
                        continue;
                    }

                    int CostToNeighbour = currentTile.GetComponent<Tile>().g_cost + 10;
                    if (!OpenList.Contains(NeighbourNode))
                    {
                        NeighbourNode.GetComponent<Tile>().g_cost = CostToNeighbour;
                        NeighbourNode.GetComponent<Tile>().f_cost = NeighbourNode.GetComponent<Tile>().g_cost + HScore(NeighbourNode);
                        NeighbourNode.GetComponent<Tile>().parent = currentTile;
                        OpenList.Add(NeighbourNode);
                        NeighbourNode.GetComponent<Renderer>().material.color = Color.green;
                    }
                    else if (CostToNeighbour < NeighbourNode.GetComponent<Tile>().g_cost)
                    {
                        NeighbourNode.GetComponent<Tile>().g_cost = CostToNeighbour;
                        NeighbourNode.GetComponent<Tile>().f_cost = NeighbourNode.GetComponent<Tile>().g_cost + HScore(NeighbourNode);
                        NeighbourNode.GetComponent<Tile>().parent = currentTile;

                    }
                }
                currentTile.GetComponent<Renderer>().material.color = Color.grey;
            }

        }
    }


    /// <summary>
    /// A linear scan of OpenList. Every f is &lt;= int.MaxValue, so it returns null only when the
    /// list is empty. Because the test is &lt;=, ties go to the last such tile in list order.
    /// </summary>
    public GameObject GetLowestF_Score()
    {
        GameObject lowestF = null;
        int lowestValue = int.MaxValue;
        foreach (GameObject Obj in OpenList)
        {
            int f = Obj.GetComponent<Tile>().f_cost;
            if (f <= lowestValue)
            {
                lowestValue = f;
                lowestF = Obj;
            }
        }
        return lowestF;
    }
    /// <summary>
    /// Walks parent links back from the target, adding every tile that has a parent, so
    /// ShortestPath runs target first and leaves out the root tile. Reaching the root starts the
    /// movement animation and FollowPath. For example, a route S to A to B to T gives [T, B, A].
    /// </summary>
    public void ReturnPath(GameObject current_tile)
    {
        if (current_tile.GetComponent<Tile>().parent != null)
        {
            ShortestPath.Add(current_tile);
            current_tile.GetComponent<Renderer>().material.color = Color.yellow;
            ReturnPath(current_tile.GetComponent<Tile>().parent);
        }
        else
        {
            _playerAnim.MovementAnimActive();
            StartCoroutine(FollowPath());

        }
        current_tile.GetComponent<Renderer>().material.color = Color.yellow;
    }

    /// <summary>
    /// Walks ShortestPath from the last index back to 0, so with [T, B, A] the waypoints are A,
    /// then B, then T.
    /// </summary>
    IEnumerator FollowPath()
    {
        currentWaypoint = ShortestPath[ShortestPath.Count - 1].transform.localPosition;
        targetIndex = ShortestPath.Count - 1;
        NextNode = ShortestPath[ShortestPath.Count - 1];
        ChangeMovementAnim();

        yield return new WaitForSeconds(0.1f);
        for (; ; )
        {

            movingStart = true;
            Vector3 objPos = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
            // Arrival check: the position, with z set to 0, is compared against the current
            // waypoint.
            if (objPos == currentWaypoint)
            {
                // On arrival this tile becomes LastNode, so ChangeMovementAnim compares it with
                // the next tile.
                LastNode = ShortestPath[targetIndex];
                targetIndex--;
                if (targetIndex >= 0)
                {
                    NextNode = ShortestPath[targetIndex];
                    ChangeMovementAnim();
                    currentWaypoint = ShortestPath[targetIndex].transform.localPosition;
                }
                else
                {
                    // Path finished: movement stops, all three lists are cleared and the grid's
                    // cost reset is called before any new search.
                    movingStart = false;
                    isMoving = false;

                    ShortestPath.Clear();
                    OpenList.Clear();
                    CloseList.Clear();
                    StopCoroutine(FollowPath());
                    _gridManager.resetGcostFcost();
                    yield return new WaitForEndOfFrame();

                    // pathTraverseComplete is raised only for walks that had a target object
                    // passed to FindPath; this code never clears it.
                    if (CurrentTarget != null)
                    {
                        pathTraverseComplete = true;
                        CurrentTarget = null;
                    }
                    setItemsPosDuringMove();

                    _playerAnim.IdleAnimationActive();

                    break;

                }
            }

            yield return null;
        }


    }

    /// <summary>
    /// Manhattan distance to TargetTile times 10, e.g. from column 2, row 4 to column 5, row 2
    /// gives (3 + 2) * 10 = 50. TargetTile must be set first, as FindPath does.
    /// </summary>
    public int HScore(GameObject go)
    {
        int remainingDistance = Mathf.Abs(TargetTile.GetComponent<Tile>().ColumnNumber - go.GetComponent<Tile>().ColumnNumber) + Mathf.Abs(TargetTile.GetComponent<Tile>().RowNumber - go.GetComponent<Tile>().RowNumber);
        return remainingDistance * 10;
    }

    /// <summary>
    /// A row decrease sets UpAnim false and direction 1; a row increase sets UpAnim true and
    /// direction 2. A column decrease keeps the child unflipped, and a column increase mirrors it.
    /// Equal rows change nothing, and equal columns keep the current flip.
    /// </summary>
    void ChangeMovementAnim()
    {
        if (LastNode.GetComponent<Tile>().RowNumber > NextNode.GetComponent<Tile>().RowNumber)
        {
            transform.GetChild(0).GetComponent<Animator>().SetBool("UpAnim", false);
            AnimationDirectionType = 1;
            setItemsPosDuringMove();
            if (LastNode.GetComponent<Tile>().ColumnNumber > NextNode.GetComponent<Tile>().ColumnNumber)
            {
                transform.GetChild(0).localScale = new Vector3(1, 1, 1);

            }
            else if (LastNode.GetComponent<Tile>().ColumnNumber < NextNode.GetComponent<Tile>().ColumnNumber)
            {
                transform.GetChild(0).localScale = new Vector3(-1, 1, 1);

            }
        }
        else if (LastNode.GetComponent<Tile>().RowNumber < NextNode.GetComponent<Tile>().RowNumber)
        {
            transform.GetChild(0).GetComponent<Animator>().SetBool("UpAnim", true);
            AnimationDirectionType = 2;
            setItemsPosDuringMove();
            if (LastNode.GetComponent<Tile>().ColumnNumber > NextNode.GetComponent<Tile>().ColumnNumber)
            {
                transform.GetChild(0).localScale = new Vector3(1, 1, 1);

            }
            else if (LastNode.GetComponent<Tile>().ColumnNumber < NextNode.GetComponent<Tile>().ColumnNumber)
            {
                transform.GetChild(0).localScale = new Vector3(-1, 1, 1);

            }

        }

    }
    /// <summary>
    /// Plate offsets depend on the item count and AnimationDirectionType. With no items, both
    /// plates go to fixed spots whatever the direction; counts above 2 leave the plates unchanged.
    /// </summary>
    public void setItemsPosDuringMove()
    {
        if (_gameplayManager.ItemsStackSizeCount() == 2)
        {

            if (AnimationDirectionType == 1)
            {
                Plate1.transform.localPosition = new Vector3(1, 1.05f, 0);
                Plate2.transform.localPosition = new Vector3(-1, 1.45f, 0);

            }
            else if (AnimationDirectionType == 2)
            {
                Plate1.transform.localPosition = new Vector3(-0.95f, 1.16f, 0);
                Plate2.transform.localPosition = new Vector3(0.53f, 2.18f, 0);

            }

        }
        else if (_gameplayManager.ItemsStackSizeCount() == 1)
        {
            if (AnimationDirectionType == 1)
            {
                Plate1.transform.localPosition = new Vector3(-1, 1.44f, 0);


            }
            else if (AnimationDirectionType == 2)
            {
                Plate1.transform.localPosition = new Vector3(-0.48f, 1.48f, 0);

            }
        }
        else if (_gameplayManager.ItemsStackSizeCount() == 0)
        {
            Plate1.transform.localPosition = new Vector3(1.48f, 1.23f, 0);
            Plate2.transform.localPosition = new Vector3(-1.51f, 1.27f, 0);

        }
    }

    /// <summary>
    /// Idle positions for 1 or 2 items; a count of 0 or any other count leaves the plates where
    /// they are.
    /// </summary>
    public void ChangeItemsPositionIdle(int ItemStackSize)
    {
        if (ItemStackSize == 2)
        {
            Plate1.transform.localPosition = new Vector3(1.48f, 1.23f, 0);
            Plate2.transform.localPosition = new Vector3(-1.51f, 1.27f, 0);
        }
        else if (ItemStackSize == 1)
        {
            Plate1.transform.localPosition = new Vector3(1.48f, 1.23f, 0);
        }
    }


}
