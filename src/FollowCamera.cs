/*
 * Moves the camera only along y toward a goal point each physics tick, keeping x and z unchanged.
 * SetTarget with a Transform makes FixedUpdate copy that Transform's position into targetPos every
 * tick. SetTarget with a point drops the Transform so the goal stays fixed. Clear puts the camera
 * back at (0, 0, -10) with no goal.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour
{
    [SerializeField]
    private Transform target = null;

    [SerializeField]
    private float followSpeed = 10.0f;

    private float maxPosY;
    private float currentPosY;
    private Vector3 targetPos = Vector3.zero;

    public void Clear()
    {
        this.transform.position = new Vector3(0.0f, 0.0f, -10.0f);
        this.targetPos = Vector3.zero;
        this.target = null;
        this.maxPosY = 0.0f;
        this.currentPosY = 0.0f;
    }
    /// <summary>
    /// ターゲットを指定します（追従）
    /// </summary>
    /// <param name="_target"></param>
    public void SetTarget(Transform _target)
    {
        this.target = _target;
        this.currentPosY = _target.transform.position.y;
        this.maxPosY = _target.transform.position.y;
    }
    /// <summary>
    /// 指定した座標を追いかけて止まります
    /// </summary>
    /// <param name="_pos"></param>
    public void SetTarget(Vector3 _pos)
    {
        this.targetPos = _pos;
        this.target = null;
    }

    private void FixedUpdate()
    {

        if(this.target != null)
        {
            this.targetPos = this.target.position;
        }

        Vector3 nextPos = this.transform.position;

        float value = 0.0f;
        value = Time.fixedDeltaTime * this.followSpeed * 3.0f * Mathf.Abs(this.targetPos.y - this.transform.position.y);

        // Goal level or above: the step grows with the gap. With a 0.02 s tick and speed 10, a gap
        // of 1 gives 0.6, and any gap of about 1.7 or more reaches 1, which Lerp clamps so the
        // camera lands on the goal.
        if((this.targetPos - this.transform.position).normalized.y >= 0.0f)
        {
            value = Time.fixedDeltaTime * this.followSpeed * 3.0f * Mathf.Abs(this.targetPos.y - this.transform.position.y);

        }
        else
        {
            // Goal below: a camera 2 above gives 0.02*10*0.05*3 = 0.03, a slow drop. At 5 or more
            // above, the step is zero or negative, which Lerp clamps to zero, so the camera holds.
            value = Time.fixedDeltaTime * this.followSpeed * 0.05f * (5.0f - (this.transform.position.y - this.targetPos.y));
        }

        nextPos.y = Mathf.Lerp(this.transform.position.y, targetPos.y, value);

        // A step that would end at or below y 0 is dropped whole, so the camera never descends
        // past that floor.
        if(nextPos.y <= 0.0f)
        {
            return;
        }
        this.transform.position = nextPos;

        // 高さをキープ
        if(maxPosY <= nextPos.y)
        {
            maxPosY = nextPos.y;
        }
    }
}
