/*
 * Computes and shows the aiming trajectory for thrown tools. MoveShoot turns an aim offset into a
 * launch power of fixed size and turns the player to face it. DrawThink then steps a gravity
 * simulation to place each preview point and its ground marker, and the line renderer is fed those
 * points. ThrowStone, ThrowZuzi and ThrowArrow hand the last computed power to the projectile, so
 * aiming must come before a throw.
 */
using UnityEngine;

public class PeopleActionTail : MonoBehaviour
{
    public static PeopleActionTail instance;
    public Transform startPoint;
    public Transform[] points;
    public Transform[] floorTail;
    private LineRenderer lineRender;
    /// <summary>
    /// Buffer for the line renderer, with one slot per preview point, sized in Awake.
    /// </summary>
    private Vector3[] lines;
    private float xPower;
    private float yPower;
    private float myPower = Constants.MyPower;
    private float stoneSpeed = Speed.StoneSpeed;

    public ThrowStone throwStone;
    public ThrowZuzi throwZuzi;
    public ThrowArrow throwArrow;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        lines = new Vector3[points.Length];
        lineRender = GetComponent<LineRenderer>();
        lineRender.sortingLayerName = SortingLayers.Default.ToString();
        lineRender.sortingOrder = 0;
        lineRender.enabled = false;
    }

    void FixedUpdate()
    {
    }

    public void ReadyShoot(float x, float y)
    {
        if (ToolManager.instance.GetToolId() == 4)
        {
            // Tool 4 launches with 1.5 times the base power.
            myPower = Constants.MyPower * 1.5f;
        }
        else
        {
            myPower = Constants.MyPower;
        }
        MoveShoot(x, y);
        lineRender.enabled = true;
        for (int i = 0; i < floorTail.Length; i++)
        {
            floorTail[i].gameObject.SetActive(true);
        }
    }

    public void MoveShoot(float x, float y)
    {
        if (PeoplePlayer.instance.GetFaceRight() && x < 0)
        {
            PeoplePlayer.instance.SetFaceRight(false);
        }
        else if (!PeoplePlayer.instance.GetFaceRight() && x >= 0)
        {
            PeoplePlayer.instance.SetFaceRight(true);
        }
        // Normalizing the offset means only its direction matters. For example, (3,4) has length 5
        // and gives powers of 0.6 and 0.8 times myPower.
        float length = Mathf.Sqrt(x * x + y * y);
        xPower = myPower * x / length;
        yPower = myPower * y / length;
        ForeachDraw();
    }

    public void ForeachDraw()
    {
        // Point 0 is the start point itself, and DrawThink fills the points from index 1 onward.
        points[0].position = ToTruePos(startPoint.position);
        DrawThink(startPoint.position, xPower, yPower, 1);
        for (int i = 0; i < lines.Length; i++)
        {
            lines[i] = points[i].position;
        }
        lineRender.SetPositions(lines);
    }

    public void ResetShoot()
    {
        lineRender.enabled = false;
        for (int i = 0; i < floorTail.Length; i++)
        {
            floorTail[i].gameObject.SetActive(false);
        }
    }

    private void DrawThink(Vector3 pos, float xp, float yp, int id)
    {
        // The recursion ends once every point has been placed.
        if (id >= points.Length)
        {
            return;
        }
        Vector3 vec;
        // Once the path reaches the ground, every later point stays where it landed.
        if (pos.y <= 0)
        {
            vec = pos;
        }
        else
        {
            Vector3 deltaVec = new Vector3(0, 0, 0);
            float t = 0.02f;
            // Each preview segment is two 0.02 s steps, and gravity is applied to the vertical
            // power before each move.
            for (int i = 0; i < 2; i++)
            {
                yp -= Constants.Gravity * t;
                deltaVec += new Vector3(stoneSpeed * xp * t, stoneSpeed * yp * t, 0);
            }
            if (pos.y + deltaVec.y < 0)
            {
                // If this segment would pass below the ground, the landing x is interpolated along
                // it so the point sits exactly at y 0. For example, a y of 1 and a step of (2,-4)
                // land at x + 0.5.
                vec = new Vector3(pos.x - deltaVec.x * pos.y / deltaVec.y, 0, pos.z);
            }
            else
            {
                vec = pos + deltaVec;
            }
        }
        // The ground marker sits under the simulated point at height 0.
        floorTail[id].position = new Vector3(vec.x, 0, vec.z);
        points[id].position = ToTruePos(vec);
        id++;
        DrawThink(vec, xp, yp, id);
    }

    Vector3 ToTruePos(Vector3 oldPos)
    {
        // Maps a simulated height into the view by sending half to y and half to z, so (x, 2, z)
        // becomes (x, 1, z + 1).
        return new Vector3(oldPos.x, oldPos.y / 2, oldPos.z + oldPos.y / 2);
    }

    public void ThrowStone()
    {
        // Passes on the power from the last MoveShoot.
        throwStone.SetStoneEnable(xPower, yPower);
    }

    public void ThrowZuzi()
    {
        throwZuzi.SetZuziEnable(xPower, yPower);
    }

    public void ThrowArrow()
    {
        throwArrow.SetArrowEnable(xPower, yPower);
    }
}
