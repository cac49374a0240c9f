/*
 * Slides its object along local x toward a fraction of its own width, eased each frame by
 * SmoothDamp; the target is either set directly or advanced one partition at a time.
 */
using UnityEngine;

public class LoadingBar : MonoBehaviour 
{
    public float targetPosition;
    protected Vector3 currentPos;
    protected Vector3 targetPos;
    protected float barWidth;
    protected int partitions = 10;
    public float smoothDeltaTime = 0.5f;
    protected Vector3 velocity = Vector2.zero;
    
    private void Awake()
    {
        this.targetPosition = 0;
        this.barWidth = GetComponent<RectTransform>().sizeDelta.x;
    }

	private void Update () 
    {
        this.Move();
	}

    protected void Move()
    {
        this.currentPos = transform.localPosition;
        // Example: a width of 400 and a target of 0.25 aim at x = 100; y and z are forced to 0.
        this.targetPos = new Vector3(this.barWidth * this.targetPosition, 0, 0);

        if (this.currentPos != this.targetPos)
        {
            transform.localPosition = Vector3.SmoothDamp(this.currentPos, this.targetPos, ref this.velocity, this.smoothDeltaTime);
        }
    }

    public void SetBarValue(float value)
    {
        this.targetPosition = value;
    }

    public void SetPartitionsCant(int value)
    {
        this.partitions = value;
    }

    public void LoadPartition()
    {
        // With the default 10 partitions, each call adds 0.1; with zero partitions it adds
        // infinity, which the clamp below turns into 1.
        this.targetPosition += 1 / (float)this.partitions;

        if (this.targetPosition > 1)
        {
            this.targetPosition = 1;
        }
    }

    public void SetSmoothValue(float value)
    {
        this.smoothDeltaTime = value;
    }
}
