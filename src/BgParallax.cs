/*
 * Scrolls a vertical background endlessly. At Start it clones its own sprite into three stacked
 * children and hides the original renderer. Each frame it moves every child down by speed times
 * deltaTime and lifts any child that has dropped one sprite height below zero to sit above its
 * neighbour. Speed is read from GameManager at Start and again whenever setSpeed is called.
 */
using UnityEngine;
public class BgParallax : MonoBehaviour {
	public static BgParallax instance;
	private int size;
	private int tempNo;
	public float speed;
	private GameObject[] child;
	private SpriteRenderer sprite;
	private Vector2 spriteSize;
	private Vector2 positionResetVector = new Vector2(0.0f, 0.0f);
	private Vector2 translationVector= new Vector2(0.0f, 0.0f);
	void Awake ()
	{
		instance = this;
	}

	void Start () {
		size = 3;
		child = new GameObject[size];
		speed = GameManager.instance.initialSpeed;
		sprite = GetComponent<SpriteRenderer>();
		// Dividing the world bounds by the local scale gives the sprite's size before this
		// object's scale is applied.
		spriteSize = new Vector2(
			sprite.bounds.size.x/transform.localScale.x,
			sprite.bounds.size.y/transform.localScale.y);
		
		GameObject tempGO = new GameObject();
		SpriteRenderer tempSR =
			tempGO.AddComponent<SpriteRenderer>();
		tempGO.transform.position = transform.position;
		tempSR.sprite = sprite.sprite;
		
		for (int i=0; i<size; i++)
		{
			child[i] = Instantiate(tempGO);
			// The copies are stacked one height apart; with a height of 10 they sit at offsets 0,
			// 10 and 20.
			child[i].transform.position = transform.position +
				new Vector3(0.0f, spriteSize.y, 0.0f) * i;
			child[i].transform.parent = transform;
		}
		
		tempGO.transform.parent = transform;
		Destroy (tempGO);
		sprite.enabled = false;
	}

	// Update is called once per frame
	void Update () {
		parallexAI ();
	}

	public void setSpeed()
	{
		speed = GameManager.instance.initialSpeed;
	}
	void parallexAI()
	{
		for (int i=0; i<size; i++)
		{
			if(child[i].transform.position.y <= -spriteSize.y)
			{
				tempNo= i;
				// The wrapped child goes above the child at the previous index, with index 0
				// looking back to index 2. With a height of 10, child 1 at -10.2 moves to child
				// 0's y plus 10.
				if(i == 0)
				{
					tempNo = size;
				}
				tempNo--;
				
				
				
				positionResetVector.y =
					child[tempNo].transform.position.y + spriteSize.y;
				
				child[i].transform.position = positionResetVector;
			}
			// The wrap check runs before this frame's move.
			translationVector.y = -speed * Time.deltaTime;
			child[i].transform.Translate(translationVector);
		}
	}
}
