using UnityEngine;

/// <summary>
/// A pet's rarity stars: the stars are its children, and the first starNum of them show.
/// </summary>
public class MyPetStar : MonoBehaviour
{
	public byte starNum
	{
		set
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				transform.GetChild(i).gameObject.SetActive(i < value);
			}
		}
	}
}
