/*
 * Groups the ChildBoxInput cells beneath this object. Every 0.2 seconds it has each cell recolor
 * itself, and it allows placement only when every cell reports it can be put. It also passes water
 * mode and clearing down to all cells.
 */
using UnityEngine;

public class BoxInput : MonoBehaviour
{
    private ChildBoxInput[] childs;
    private float checkTime = 0f;

    void Awake()
    {
        childs = GetComponentsInChildren<ChildBoxInput>();
    }

    void Update()
    {
        checkTime -= Time.deltaTime;
        // The first Update after Awake or Clean refreshes the cells at once, because checkTime is
        // zero then.
        if (checkTime <= 0)
        {
            for (int i = 0; i < childs.Length; i++)
            {
                childs[i].Check();
            }
            checkTime = 0.2f;
        }
    }

    public bool CanPut()
    {
        // An empty child array returns true.
        for (int i = 0; i < childs.Length; i++)
        {
            if (!childs[i].IfCanPut())
            {
                return false;
            }
        }
        return true;
    }

    public void Clean()
    {
        checkTime = 0f;
        for (int i = 0; i < childs.Length; i++)
        {
            childs[i].CleanInclude();
        }
    }

    public void SetIfInWater(bool inWater)
    {
        for (int i = 0; i < childs.Length; i++)
        {
            childs[i].SetInWater(inWater);
        }
    }

}
