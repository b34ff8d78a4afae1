using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds a walkable route with A* over a square grid of cellSize laid from start, at start's height.
/// A step to any of a cell's 8 neighbours is open where Physics.Linecast between the two hits
/// nothing.
/// </summary>
[Serializable]
public class AI_path : MonoBehaviour
{
    public UnityScript.Lang.Array points;
    /// <summary>
    /// Fills points with start, then the route's cells, ending at end where it is reached. Otherwise
    /// the route ends at the reachable cell nearest end, which may be start itself.
    /// </summary>
    public virtual void startFind(Vector3 start, Vector3 end, float cellSize)
    {
        // The search gives up after this many cells, so an end that cannot be reached still ends it.
        int maxCells = 4096;
        RaycastHit hit = new RaycastHit();
        Vector3 goal = new Vector3(end.x, start.y, end.z);
        Func<(int, int), Vector3> cellPoint = cell => start + new Vector3(cell.Item1 * cellSize, 0, cell.Item2 * cellSize);
        Dictionary<(int, int), float> cost = new Dictionary<(int, int), float>();
        Dictionary<(int, int), (int, int)> cameFrom = new Dictionary<(int, int), (int, int)>();
        HashSet<(int, int)> closed = new HashSet<(int, int)>();
        PriorityQueue<(int, int), float> open = new PriorityQueue<(int, int), float>();
        (int, int) nearest = (0, 0);
        bool reached = false;
        cost[nearest] = 0;
        open.Enqueue(nearest, Vector3.Distance(start, goal));
        while (open.Count > 0 && closed.Count < maxCells)
        {
            (int, int) cell = open.Dequeue();
            if (!closed.Add(cell))
            {
                continue;
            }
            Vector3 here = cellPoint(cell);
            if (Vector3.Distance(here, goal) < Vector3.Distance(cellPoint(nearest), goal))
            {
                nearest = cell;
            }
            // The end counts as reached from a cell within one step of it, with nothing between.
            if (Vector3.Distance(here, goal) <= cellSize && !Physics.Linecast(here, goal, out hit))
            {
                nearest = cell;
                reached = true;
                break;
            }
            for (int i = -1; i <= 1; ++i)
            {
                for (int j = -1; j <= 1; ++j)
                {
                    (int, int) next = (cell.Item1 + i, cell.Item2 + j);
                    Vector3 there = cellPoint(next);
                    if (closed.Contains(next) || Physics.Linecast(here, there, out hit))
                    {
                        continue;
                    }
                    float nextCost = cost[cell] + Vector3.Distance(here, there);
                    if (!cost.ContainsKey(next) || nextCost < cost[next])
                    {
                        cost[next] = nextCost;
                        cameFrom[next] = cell;
                        open.Enqueue(next, nextCost + Vector3.Distance(there, goal));
                    }
                }
            }
        }
        List<Vector3> route = new List<Vector3>();
        for ((int, int) cell = nearest; cell != (0, 0); cell = cameFrom[cell])
        {
            route.Insert(0, cellPoint(cell));
        }
        this.points = new UnityScript.Lang.Array();
        this.points.Add(start);
        foreach (Vector3 point in route)
        {
            this.points.Add(point);
        }
        if (reached)
        {
            this.points.Add(end);
        }
    }
}
