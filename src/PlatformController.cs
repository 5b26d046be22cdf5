/*
 * Side-view player input. Awake chooses the character matching the saved option, spawns its prefab
 * if no collision component exists yet, and copies its gravity. Each frame Update turns the
 * horizontal axis into a requested move and runs a timed jump that pushes upward for JumpDuration
 * seconds.
 */
using UnityEngine;

public class PlatformController : MonoBehaviour
{
    private CollisionComponent collision;

    [DisplayWithoutEdit]
    public CharacterInfo character;
    public CharacterList characterList;

    [DisplayWithoutEdit]
    private bool jumping = false;
    private float jumpStart = 0;

    void Awake()
    {
        // Find returns null when no entry matches the current character, and the lines after need
        // a non-null result.
        character = characterList.Characters.Find(c => c.Id == (Options.Data.CurrentCharacter));
        if(GetComponentInChildren<CollisionComponent>() == null)
        {
            var characterGO = Instantiate(character.CharacterPrefab, transform);
            // Offsets the spawned prefab by half the sprite's size, e.g. a 1×2 unit sprite gives a
            // local position (0.5, 1).
            characterGO.transform.localPosition = character.Sprite.bounds.extents;
        }
        collision = GetComponentInChildren<CollisionComponent>();
        collision.Gravity = character.Gravity;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Axis 1, deltaTime 0.02 and MoveSpeed 20 request 0.4 units this frame.
        collision.RequestedMove = new Vector3(Input.GetAxis("Horizontal") * Time.deltaTime * character.MoveSpeed, 0);

        // A jump starts only on the press frame while grounded and not already jumping.
        if (Input.GetButtonDown("Jump")&& !jumping && collision.Grounded)
        {
            jumping = true;
            jumpStart = Time.time;
        }
        if(jumping && (Time.time - jumpStart) > character.JumpDuration)
        {
            jumping = false;
        }

        if(jumping)
        {
            // Upward push is requested each frame of the jump; with defaults and deltaTime 0.02
            // that is 10.24 units.
            collision.RequestedJump = new Vector3(0, character.JumpSpeed * Time.deltaTime);
        }
    }
}
