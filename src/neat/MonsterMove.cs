/*
 * Paces a ground monster back and forth around the x position it starts at. It turns when it
 * strays more than distance from that point, when a ground probe finds an edge, or when a side
 * probe meets something. Update sets the direction flag walkRight1 and mirrors the sprite.
 * FixedUpdate turns the flag into horizontal velocity and stops the monster once its MonsterHurt
 * child reports no hit points left. MonsterSee sets the seen flag by message, and while the player
 * is seen the range and side-probe turns are suspended.
 */
using UnityEngine;

namespace neat
{
    public class MonsterMove : MonoBehaviour
    {
        [SerializeField]
        private float speed2 = 1;

        /// <summary>
        /// Spawn x, recorded in Awake; it is the midpoint of the patrol.
        /// </summary>
        float center;

        [SerializeField]
        private float distance = 3;

        [SerializeField]
        SpriteRenderer HP;

        bool walkRight1;
        Rigidbody2D rig2;

        bool seeperson1;

        MonsterHurt hurt;
        Collider2D collider;

        private void Awake()
        {
            center = transform.position.x;
            rig2 = GetComponent<Rigidbody2D>();

            hurt = GetComponentInChildren<MonsterHurt>();
            // Detection collider taken from the named child, which close and donotclose toggle; if
            // the child is missing, this line throws.
            collider = transform.Find("偵測").GetComponent<Collider2D>();
        }

        private void FixedUpdate()
        {
            // When the flag is true the body is driven at -speed2, and when false at +speed2.
            // Speed is only written while x velocity is below 1 (or above -1), so a body already
            // moving at 1 or more the opposite way keeps that velocity.
            if (walkRight1)
            {
                if (rig2.velocity.x < 1)
                    rig2.velocity = new Vector2(-speed2, rig2.velocity.y);
            }
            else
            {
                if (rig2.velocity.x > -1)
                    rig2.velocity = new Vector2(speed2, rig2.velocity.y);
            }

            // Runs after the walk step, so a dead monster's x velocity is always 0.
            if(hurt.hp <= 0)
            {
                rig2.velocity = new Vector2(0, rig2.velocity.y);
            }
        }

        private void Update()
        {
            // Example: with center 10 and distance 3, x 13.5 sets the flag true, so the monster
            // heads toward negative x; x 6.5 sets it false. The added force is along
            // transform.right and scaled by the current x velocity.
            if (transform.position.x - center > distance && !seeperson1)
            {
                walkRight1 = true;
                rig2.AddForce(transform.right * rig2.velocity.x * 1);
            }
            if (transform.position.x - center < -distance && !seeperson1)
            {
                walkRight1 = false;
                rig2.AddForce(transform.right * rig2.velocity.x * -1);
            }

            // HP.flipX is set opposite to the parent's mirroring so the two flips cancel on the
            // bar.
            if (walkRight1)
            {
                transform.localScale = new Vector3(1, 1, 1);
                HP.flipX = false;
            }
            else
            {
                transform.localScale = new Vector3(-1, 1, 1);
                HP.flipX = true;
            }

            // The first character of the object's name selects one of three probe layouts; any
            // other name skips probing. The two 0.5-long downward rays, 2 units either side and
            // masked by 4, turn the monster back from an edge. Ground found only on the negative-x
            // side sets the flag true, which moves it toward negative x.
            if (name[0] == '\u8778')
            {
                RaycastHit2D right = Physics2D.Raycast(new Vector2(transform.position.x - 2, transform.position.y - 3), -Vector2.up, 0.5f, 4);
                RaycastHit2D left = Physics2D.Raycast(new Vector2(transform.position.x + 2, transform.position.y - 3), -Vector2.up, 0.5f, 4);
                if (right.collider != null && left.collider == null)
                {
                    walkRight1 = true;
                }
                if (left.collider != null && right.collider == null)
                {
                    walkRight1 = false;
                }

                // A hit only on the positive-x side sets the flag true, which moves the monster
                // away toward negative x. These turns are skipped while the player is seen.
                RaycastHit2D hitRight = Physics2D.Raycast(new Vector2(transform.position.x + 2.0001f, transform.position.y - 3), Vector2.right, 0.1f, 4);
                RaycastHit2D hitLeft = Physics2D.Raycast(new Vector2(transform.position.x - 2.0001f, transform.position.y - 3), Vector2.left, 0.1f, 4);
                if (hitRight.collider != null && hitLeft.collider == null && !seeperson1)
                {
                    walkRight1 = true;
                }
                if (hitLeft.collider != null && hitRight.collider == null && !seeperson1)
                {
                    walkRight1 = false;
                }
            }
            if (name[0] == '\u8725')
            {
                RaycastHit2D right = Physics2D.Raycast(new Vector2(transform.position.x - 2, transform.position.y - 2.5f), -Vector2.up, 0.5f, 4);
                RaycastHit2D left = Physics2D.Raycast(new Vector2(transform.position.x + 2, transform.position.y - 2.5f), -Vector2.up, 0.5f, 4);
                if (right.collider != null && left.collider == null)
                {
                    walkRight1 = true;
                }
                if (left.collider != null && right.collider == null)
                {
                    walkRight1 = false;
                }

                // This layout probes sideways at body height, 4.1 units out.
                RaycastHit2D hitRight = Physics2D.Raycast(new Vector2(transform.position.x + 4.1f, transform.position.y - 0), Vector2.right, 0.5f, 4);
                RaycastHit2D hitLeft = Physics2D.Raycast(new Vector2(transform.position.x - 4.1f, transform.position.y - 0), Vector2.left, 0.5f, 4);
                if (hitRight.collider != null && hitLeft.collider == null && !seeperson1)
                {
                    walkRight1 = true;
                }
                if (hitLeft.collider != null && hitRight.collider == null && !seeperson1)
                {
                    walkRight1 = false;
                }
            }
            if (name[0] == '\u86C7')
            {
                RaycastHit2D right = Physics2D.Raycast(new Vector2(transform.position.x - 2, transform.position.y - 2.5f), -Vector2.up, 0.5f, 4);
                RaycastHit2D left = Physics2D.Raycast(new Vector2(transform.position.x + 2, transform.position.y - 2.5f), -Vector2.up, 0.5f, 4);
                if (right.collider != null && left.collider == null)
                {
                    walkRight1 = true;
                }
                if (left.collider != null && right.collider == null)
                {
                    walkRight1 = false;
                }

                // This layout starts its side rays 2.3 units out and 2 units down.
                RaycastHit2D hitRight = Physics2D.Raycast(new Vector2(transform.position.x + 2.3f, transform.position.y - 2), Vector2.right, 0.5f, 4);
                RaycastHit2D hitLeft = Physics2D.Raycast(new Vector2(transform.position.x - 2.3f, transform.position.y - 2), Vector2.left, 0.5f, 4);
                if (hitRight.collider != null && hitLeft.collider == null && !seeperson1)
                {
                    walkRight1 = true;
                }
                if (hitLeft.collider != null && hitRight.collider == null && !seeperson1)
                {
                    walkRight1 = false;
                }
            }
        }

        /// <summary>
        /// Switch the detection collider off and on.
        /// </summary>
        void close()
        {
            collider.enabled = false;
        }

        public void donotclose()
        {
            collider.enabled = true;
        }

        /// <summary>
        /// Called by name through MonsterSee's SendMessageUpwards when a Player-tagged collider
        /// enters or leaves its trigger.
        /// </summary>
        void seeperson()
        {
            seeperson1 = true;
        }
        void donotseeperson()
        {
            seeperson1 = false;
        }
    }
}
