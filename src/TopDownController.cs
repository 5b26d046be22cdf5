/*
 * Top-down player input. Awake selects the character matching the saved option, spawns its prefab
 * when no collision component exists, and turns gravity off. Update maps both input axes to a
 * requested move scaled by MoveSpeed and frame time.
 */
using UnityEngine;

public class TopDownController : MonoBehaviour
{
    private CollisionComponent collision;

    [DisplayWithoutEdit]
    public CharacterInfo character;
    public CharacterList characterList;

    void Awake()
    {
        character = characterList.Characters.Find(c => c.Id == (Options.Data.CurrentCharacter));
        if(GetComponentInChildren<CollisionComponent>() == null)
        {
            var characterGO = Instantiate(character.CharacterPrefab, transform);
            characterGO.transform.localPosition = character.Sprite.bounds.extents;
        }
        collision = GetComponentInChildren<CollisionComponent>();
        // Zeroing gravity and disabling it keeps the character from falling in a top-down view.
        collision.Gravity = 0;
        collision.HasGravity = false;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Axes are not normalized, so full diagonal input moves about 1.41 times faster than a
        // single axis.
        collision.RequestedMove = new Vector3(Input.GetAxis("Horizontal") * Time.deltaTime * character.MoveSpeed, 
            Input.GetAxis("Vertical") * Time.deltaTime * character.MoveSpeed);
    }
}
