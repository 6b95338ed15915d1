/*
 * Raises a column of blocks out of the ground and then slides it sideways. Start collapses every
 * block to local height 0 with colliders off, and AnimateBlocks lifts them back to their prefab
 * heights. When the last block arrives, the column is marked grounded and all colliders are
 * enabled. The spawner calls SetVelocity to send the column and its child bodies along x. The
 * column bursts apart when it leaves its Limits, or when, once grounded, it overlaps another spike
 * or rock column.
 */
using UnityEngine;

public class Colun : MonoBehaviour
{
    public float[] OriginalBlocksPosition;
    public GameObject[] Blocks;

    public bool IsInGround;

    public float Velocity;

    public float[] Limits;

    // Start is called before the first frame update
    void Start()
    {
        // Target heights are read from the blocks as placed in the prefab, so this must happen
        // before any block is moved. Each entry matches the block at the same index.
        OriginalBlocksPosition = new float[Blocks.Length];

        for (int i = 0; i < Blocks.Length; i++)
        {
            OriginalBlocksPosition[i] = Blocks[i].transform.localPosition.y;
            // Blocks start collapsed at local y 0 with their colliders off and no velocity.
            Blocks[i].transform.localPosition = new Vector3(Blocks[i].transform.localPosition.x, 0, 0);
            if (Blocks[i].GetComponent<BoxCollider2D>())
                Blocks[i].GetComponent<BoxCollider2D>().enabled = false;

            if(Blocks[i].GetComponent<Rigidbody2D >())
            {
                Blocks[i].GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            }
        }
    }

    /// <summary>
    /// Gives the column and every direct child with a Rigidbody2D the same horizontal speed and
    /// zero vertical speed, so the blocks travel together.
    /// </summary>
    public void SetVelocity(float Velo)
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(Velo, 0);

        for (int i = 0; i < gameObject.transform.childCount; i++)
        {

            if (gameObject.transform.GetChild(i).GetComponent<Rigidbody2D>())
            {
                gameObject.transform.GetChild(i).GetComponent<Rigidbody2D>().velocity = new Vector2(Velo, 0);
            }

        }
    }

    void AnimateBlocks()
    {
        for (int i = 0; i < Blocks.Length; i++)
        {
            if (Blocks[i])
            {
                // Each block climbs 40 units per second. At 60 fps that is about 0.67 per frame,
                // so the block can pass its target by up to one step.
                if (Blocks[i].transform.localPosition.y < OriginalBlocksPosition[i])
                {
                    Blocks[i].transform.localPosition = new Vector3(Blocks[i].transform.localPosition.x, Blocks[i].transform.localPosition.y + 40 * Time.deltaTime, 0);

                }
                else
                {
                    // A block that has arrived is parked 0.01 above its target. For the last
                    // block, this makes the check below see it as above and finish the rise.
                    Blocks[i].transform.localPosition = new Vector3(Blocks[i].transform.localPosition.x, OriginalBlocksPosition[i] + 0.01f, 0);
                    if (Blocks[i].GetComponent<BoxCollider2D>())
                        Blocks[i].GetComponent<BoxCollider2D>().enabled = true;
                }
            }
        }

        // The last block alone decides when the whole column counts as grounded. That block is
        // then set exactly to its target, and all colliders are enabled.
        if (Blocks[Blocks.Length - 1].transform.localPosition.y > OriginalBlocksPosition[Blocks.Length - 1])
        {
            Blocks[Blocks.Length - 1].transform.localPosition = new Vector3(Blocks[Blocks.Length - 1].transform.localPosition.x, OriginalBlocksPosition[Blocks.Length - 1], 0);
            for (int i = 0; i < Blocks.Length; i++)
            {
                if (Blocks[i])
                {
                    if (Blocks[i].GetComponent<BoxCollider2D>())
                        Blocks[i].GetComponent<BoxCollider2D>().enabled = true;
                }
            }
            IsInGround = true;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (!IsInGround)
        {
            AnimateBlocks();
        }
        // Limits is read as left and right x bounds, so the spawner has to set it before the first
        // Update.
        if(transform.position.x < Limits[0] || transform.position.x > Limits[1])
        {
            DestroyIt();
        }
    }

    void FixedUpdate()
    {
        for (int i = 0; i < Blocks.Length; i++)
        {
            if (Blocks[i])
            {
                // Zeroes each block's local x and z every physics step, so the blocks stay stacked
                // on the column while it moves.
                Blocks[i].transform.localPosition = new Vector3(0, Blocks[i].transform.localPosition.y, 0);

            }
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {       
            // Touching another spike or rock column destroys this one only after it has fully
            // risen.
            if (other.gameObject.name.Contains("SpikeColun") || other.gameObject.name.Contains("ColunRock"))
            {
                if (IsInGround)
                {
                    DestroyIt();
                }
            }       
    }

    /// <summary>
    /// Spawns a burst effect at each remaining block and destroys that block. The column object
    /// itself is removed only when the last block entry is still present.
    /// </summary>
    public void DestroyIt()
    {
        for (int i = 0; i < Blocks.Length; i++)
        {
            if (Blocks[i] != null)
            {
                Instantiate(Resources.Load("burst"), Blocks[i].transform.position, Blocks[i].transform.rotation);

                Destroy(Blocks[i]);



                if (i == (Blocks.Length - 1))
                {
                    Destroy(gameObject);
                }

            }
        }
    }
    /// <summary>
    /// Same burst and block removal as DestroyIt, but the column object is left in place.
    /// </summary>
    public void SelfDestroyIt()
    {
        for (int i = 0; i < Blocks.Length; i++)
        {
            if (Blocks[i] != null)
            {
                Instantiate(Resources.Load("burst"), Blocks[i].transform.position, Blocks[i].transform.rotation);

                Destroy(Blocks[i]);
            }
        }
    }

}
