/*
 * Moves a creature at random around a home point on the XZ plane and flees at double speed for
 * five seconds after touching the player or being told to by BeDanger. FixedUpdate first counts
 * down the danger time, then IdleWalk picks a new direction every 1 or 3 seconds, and ToMove steps
 * along that direction at the current speed. EnterWater and OutWater switch its colliders and
 * sprites, and BeActive resets it to a calm, visible state at a new home point.
 */
using UnityEngine;

public class HideTaskXiaolongxiaAI : BaseAI {

    public SpriteRenderer[] body;
    public SpriteRenderer shadow;    
    Vector3 centerPos;    
    SphereCollider spCollider;
    CapsuleCollider caCollider;
    public Wuping fishType;
    float speed = Speed.FishSpeed;
    float speedNormal = Speed.FishSpeed;
    float speedDanger = Speed.FishSpeed * 2;
    /// <summary>
    /// Half-width of the square around centerPos; past it on an axis, the next non-zero pick on
    /// that axis is ±10 back toward the centre.
    /// </summary>
    public float distance = 1;

    /// <summary>
    /// Seconds of fast fleeing left; reaching zero restores normal speed and clears ifDanger.
    /// </summary>
    float dangerTime = 0;
    public float moveX = 0, moveY = 0;
    float preMoveX = 0, preMoveY = 0;
    bool faceRight = true;
    float idleWalkTime = 0;
	
    void Awake()
    {
        centerPos = transform.position;
        spCollider = GetComponent<SphereCollider>();
        caCollider = GetComponent<CapsuleCollider>();
    }

	void FixedUpdate () {
        if (isDie)
        {
            return;
        }

        if (dangerTime > 0)
        {
            dangerTime -= Time.deltaTime;
            if (dangerTime <= 0)
            {
                speed = speedNormal;
                ifDanger = false;
                dangerTime = 0;
            }     
        }       
        IdleWalk();
        ToMove();
	}

    void ToMove()
    {
        if (preMoveX == 0 && preMoveY == 0)
        {
            return;
        }
        // Normalizes the direction so diagonals are no faster: for (10, 10), t is about 14.14 and
        // each axis moves speed*dt*0.707.
        float t = Mathf.Sqrt(preMoveX * preMoveX + preMoveY * preMoveY);
        if (t > 0)
        {
            moveX = speed * Time.deltaTime * preMoveX / t;
            moveY = speed * Time.deltaTime * preMoveY / t;   

            if (moveX > 0 && !faceRight)
            {
                SetFaceRight(true);
            }
            else if(moveX < 0 && faceRight)
            {
                SetFaceRight(false);
            }      

            // moveY is applied to Z, so movement stays on the horizontal plane and height never
            // changes.
            transform.position += new Vector3(moveX, 0, moveY);
        }
    }	

    void IdleWalk ()
    {   
        if (idleWalkTime > 0)
        {
            idleWalkTime -= Time.deltaTime;
        }
        else
        {
            // Range(0, 10) returns 0 to 9, so 6 to 9 (a 40% chance) stops this axis.
            if (UnityEngine.Random.Range(0, 10) > 5)
            {
                preMoveX = 0;
            }
            else if (transform.position.x - centerPos.x > distance)
            {
                preMoveX = -10;
            }
            else if (transform.position.x - centerPos.x < -distance)
            {
                preMoveX = 10;
            }
            else
            {
                // Inside the bounds, the magnitude is irrelevant after ToMove normalizes; only the
                // ratio of the two axes sets the heading.
                preMoveX = UnityEngine.Random.Range(-10f, 10f);                
            }

            if (UnityEngine.Random.Range(0, 10) > 5)
            {
                preMoveY = 0;
            }
            else if (transform.position.z - centerPos.z > distance)
            {
                preMoveY = -10;
            }
            else if (transform.position.z - centerPos.z < -distance)
            {
                preMoveY = 10;
            }
            else
            {
                preMoveY = UnityEngine.Random.Range(-10f, 10f);
            }
            
            moveX = preMoveX;
            moveY = preMoveY;
                     
            // A full stop lasts 3 seconds unless fleeing; any movement, or any pick while fleeing,
            // is redone after 1 second.
            if (preMoveX == 0 && preMoveY == 0 && !ifDanger)
            {
                idleWalkTime = 3;
            }
            else
            {
                idleWalkTime = 1;
            }
        }       
    }

    public void SetFaceRight(bool right)
    {
        faceRight = right;
        // Negating the X scale mirrors the whole transform, children included.
        if (faceRight)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        // Other trigger volumes are ignored, so only solid colliders such as the player's start a
        // flight.
        if (collider.isTrigger)
        {
            return;
        }
        
        if (collider.tag.Equals(Tags.Player))
        {
            // Zeroing idleWalkTime forces a fresh direction pick on the next FixedUpdate.
            idleWalkTime = 0;
            ifDanger = true;
            dangerTime = 5;
            speed = speedDanger;
            int catchCount = HideTaskManager.instance.GetTaskEnd(HideTask.Catch100Longxia);
            // Only while Catch100Longxia progress is still 0 does contact advance it to 1.
            if (catchCount == 0)
            {
                HideTaskManager.instance.SetTaskToEndWithPoint(HideTask.Catch100Longxia, 1);
            }
        }
    }

    void OnTriggerExit(Collider collider)
    {
        
    }

    public override void EnterWater()
    {
        // In water the capsule is solid, the sphere is on and every sprite shows; OutWater
        // reverses each of these.
        caCollider.isTrigger = false;
        spCollider.enabled = true;
        for (int i = 0; i < body.Length; i++)
        {
            body[i].enabled = true;
        }
        shadow.enabled = true;
    }

    public override void OutWater()
    {
        caCollider.isTrigger = true;
        spCollider.enabled = false;
        for (int i = 0; i < body.Length; i++)
        {
            body[i].enabled = false;
        }
        shadow.enabled = false;
    }

    public override void BeDanger()
    {
        idleWalkTime = 0;
        ifDanger = true;
        dangerTime = 5;
        speed = speedDanger;
    }

    /// <summary>
    /// Puts it back to a live, calm state at homePos, entering water before the object is
    /// activated.
    /// </summary>
    public override void BeActive(Vector3 homePos)
    {
        speed = speedNormal;
        centerPos = homePos;
        isDie = false;
        ifDanger = false;
        transform.position = centerPos;
        EnterWater();
        gameObject.SetActive(true);
    }

    public override void BeHidden()
    {
        gameObject.SetActive(false);
    }
}
