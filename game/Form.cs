using UnityEngine;

/// <summary>
/// Shared state for hero and bot forms; subclasses override Fire and Henge, and a controller reads
/// these fields each frame.
/// </summary>
public class Form : MonoBehaviour {

	public Transform magickAttack;
	//how fast things move
	public float walkSpeed = 10f;
	//duration of spell
	public float spellTime;
	//spell cooldown
	public float spellCool = .5f;
	//to determine which part of the spell animation to show
	public enum Direction { left, right, up, down };
	//Which way this character is facing
	public Vector2 facing = Vector2.up * -1;
	//which way this character is going to face
	public Vector2 newFacing = Vector2.up * -1;

	//animations
	public Sprite upSprite;
	public Sprite downSprite;
	public Sprite leftSprite;
	public Sprite rightSprite;

	public Sprite standing;

	//current animation
	public Animator anim;
	public SpriteRenderer sr;

	/// <summary>
	/// Base does nothing, so a plain Form ignores fire and form-change input.
	/// </summary>
	public virtual void Fire(){
	}

	public virtual void Henge(){
	}

}
