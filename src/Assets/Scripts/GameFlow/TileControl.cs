/*
 * Animates a tile that rises and falls along an animation curve when told to jump, and pushes a
 * player who touches it during the jump. Jump records a direction and height, and starts or
 * restarts JumpCoroutine when the new height is at least the current one. The coroutine moves the
 * tile and publishes the curve value in TileX, then resets the shared direction and height state
 * when it ends. Update reads that state each frame to find an overlapping player, make it
 * invincible and push it sideways. SetStartParameters or ChangeParameters must run before Jump,
 * because they supply the curve and duration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum Axis
{
    Horizontal, Vertical
}

public class TileControl : MonoBehaviour
{
    /// <summary>
    /// Zero means the tile is idle; any other value marks a running jump.
    /// </summary>
    [HideInInspector] public int currentDirection;
    [HideInInspector] public float currentHeight;

    public LayerMask playerMask;
    public Material activeMaterial;

    public float TileX { get; private set; }

    private int id;
    private Vector3 initPos;
    private AnimationCurve jumpCurve;
    private float jumpDuration = 0.5f;
    private float curveTime;
    private Material defaultMaterial;

    private void Awake()
    {
        defaultMaterial = GetComponent<MeshRenderer>().material;
    }

    public void SetStartParameters(int id, Vector3 initialPos, float jumpDuration, AnimationCurve jumpCurve)
    {
        ChangeParameters(jumpDuration, jumpCurve);
        initPos = initialPos;
        transform.localPosition = initialPos;
        this.id = id;
        gameObject.name = "Tile: " + id;
    }

    public void ChangeParameters(float jumpDuration, AnimationCurve jumpCurve)
    {
        this.jumpDuration = jumpDuration;
        this.jumpCurve = jumpCurve;
        // Snaps the tile back to its rest position.
        transform.localPosition = initPos;
    }

    public int GetID()
    {
        return id;
    }

    public void Jump(int dir, float height)
    {
        // When the tile is idle, it takes the incoming values so the height check below passes.
        if (currentDirection == 0)
        {
            currentDirection = dir;
            currentHeight = height;
        }

        // While a jump runs, a lower request is ignored. For example, at height 2 a call with 1 is
        // dropped, while a call with 3 restarts the jump from the start of the curve.
        if (height >= currentHeight)
        {
            currentHeight = height;
            currentDirection = dir;
            StopCoroutine("JumpCoroutine");
            StartCoroutine("JumpCoroutine", height);
        }
    }

    private IEnumerator JumpCoroutine()
    {
        if (activeMaterial != null)
        {
            GetComponent<MeshRenderer>().material = activeMaterial;
        }

		float timePassed = 0f;

        while (timePassed < jumpDuration)
		{
            timePassed += Time.deltaTime;
            // This is the normalized progress through the curve, which may pass 1 on the final
            // frame.
            curveTime = timePassed / jumpDuration;
            TileX = jumpCurve.Evaluate(curveTime);
            // For example, initPos.y 0, TileX 0.5 and height 2 put the tile at y 1.
            transform.localPosition = new Vector3(initPos.x, initPos.y + TileX * currentHeight, initPos.z);
			yield return null;
		}

        // Returning to idle stops the player checks in Update and lets any next Jump through.
        currentHeight = 0;
        currentDirection = 0;
        curveTime = 0;
        GetComponent<MeshRenderer>().material = defaultMaterial;
    }

    private void Update()
    {
        if (currentDirection != 0 && TileX < 0.8f) {
            // The box is the tile's scale grown by 10%, centred on its world position.
            var playerHit = Physics2D.OverlapBox(transform.position, transform.localScale * 1.1f, 0, playerMask);
            if (playerHit != null)
            {
                var charControl = playerHit.GetComponent<CharactherControl1>();
                if (!charControl.invincible)
                {
                    charControl.InvincibleStart();
                    // Direction 1 pushes right before 0.3 of the curve and left after 0.7; other
                    // directions push the opposite way. Between 0.3 and 0.7 the player still
                    // becomes invincible but gets no push.
                    if (currentDirection == 1)
                    {
                        if (curveTime < 0.3f) {
                            playerHit.GetComponent<Rigidbody2D>().AddForce(Vector2.right * GameControl.instance.pushForce, ForceMode2D.Impulse);
                        }
                        else if (curveTime > 0.7f) {
                            playerHit.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * GameControl.instance.pushForce, ForceMode2D.Impulse);
                        }
                    }
                    else
                    {
                        if (curveTime < 0.3f)
                        {
                            playerHit.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * GameControl.instance.pushForce, ForceMode2D.Impulse);
                        }
                        else if (curveTime > 0.7f)
                        {
                            playerHit.GetComponent<Rigidbody2D>().AddForce(Vector2.right * GameControl.instance.pushForce, ForceMode2D.Impulse);
                        }
                    }
                }
            }
        }
    }
}
