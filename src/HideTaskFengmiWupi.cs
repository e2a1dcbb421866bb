/*
 * Flies the bee group, the mifengs transform, from its local origin to a fixed local target and
 * back, once per SetMifengGo call. SetMifengGo starts three parallel timers measured from the same
 * moment. At 1 s the bees head out, at 4 s they turn back and the stone hides its flowers, and at
 * 7 s movement stops and fengcao.FengmiCome is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HideTaskFengmiWupi : BaseWupi
{

    public Transform mifengs;
    public HideTaskFengcaoEnity fengcao;
    public HideTaskFengmiStoneEnity fengmiStone;
    public bool mifengGo;
    private bool mifengToTarget;
    /// <summary>
    /// This target lies about 3.55 units from the origin, √(1.15² + 1.37² + 3.07²). At 3 units per
    /// second the bees take about 1.2 s, well inside the 3 s before they turn back.
    /// </summary>
    private Vector3 mifengLocalTarget = new Vector3(1.15f, -1.37f, -3.07f);

    // Start is called before the first frame update
    void Start()
    {
    }

    void FixedUpdate()
    {
        if (mifengGo)
        {
            if (mifengToTarget)
            {
                // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the speed stays 3
                // local units per second whatever the physics rate.
                mifengs.localPosition = Vector3.MoveTowards(mifengs.localPosition, mifengLocalTarget, Time.deltaTime * 3);
            }
            else
            {
                mifengs.localPosition = Vector3.MoveTowards(mifengs.localPosition, new Vector3(0f, 0f, 0f), Time.deltaTime * 3);
            }
        }
    }

    /// <summary>
    /// Each coroutine waits from this call, not from the end of the one before, so the three delays
    /// are absolute times.
    /// </summary>
    public void SetMifengGo()
    {
        StartCoroutine(mifengToStone());
        StartCoroutine(mifengBack());
        StartCoroutine(mifengEnd());
    }

    IEnumerator mifengToStone()
    {
        yield return new WaitForSeconds(1f);
        mifengGo = true;
        mifengToTarget = true;
    }

    IEnumerator mifengBack()
    {
        yield return new WaitForSeconds(4f);
        mifengToTarget = false;
        fengmiStone.HideFollow();
    }

    IEnumerator mifengEnd()
    {
        yield return new WaitForSeconds(7f);
        mifengGo = false;
        mifengToTarget = false;
        fengcao.FengmiCome();
    }

}
