/*
 * Tracks a pool of people, shown as the children of parent_people. Spending hides children from
 * index 0 upward, and increasing shows the tail again. The Add and Increase methods spend people
 * before granting a LevelPlayer reward.
 */
using UnityEngine;

public class GamePeople : MonoBehaviour
{
    public LevelPlayer level;
	public int initial_people = 30;
	private int actual_people = 30;
	public Transform parent_people ;
	private LevelPlayer lvl_player;

	void Start(){
		actual_people = initial_people; //Empieza con la cantidad inicial puesta en el inspector
	}

    /// <summary>
    /// Fails unless more people remain than requested, so spending all of them is refused. For
    /// example, 30 people with cant 30 returns false.
    /// </summary>
    public bool ConsumePeople(int cant){
		if(actual_people > cant){
			actual_people -= cant;
			for(int i = 0 ; i < (initial_people - actual_people) ; i++){
				parent_people.GetChild(i).gameObject.SetActive(false);
			}
			if(actual_people < 0){
				actual_people = 0;
			}
			return true;
		} else {
            return false;
        }
		
	}

	public void IncreasePeople(int cant){
		if(actual_people + cant < initial_people){
			actual_people += cant;
		} else {
			actual_people= initial_people;
		}
		// Shows the children from initial minus actual to the end. For example, initial 30 and
		// actual 25 shows children 5 to 29.
		for(int i = initial_people - actual_people ; i < initial_people ; i++){
			parent_people.GetChild(i).gameObject.SetActive(true);
		}
	}

	public void AddExp(int price){
		if (ConsumePeople(price)) {
            level.AddExp(15);
        }
	}

	public void IncreaseStats(int price){
        if (ConsumePeople(price)) {
            level.IncreaseStats(1);
        }
	}

	public void Heal(int price){
		if (ConsumePeople(price)) {
            level.Heal(1);
        }
	}
}
