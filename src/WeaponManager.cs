/*
 * Switches between weapons by index. Weapons, targetGUIs and guns are parallel arrays, and only
 * the selected entry's weapon and target GUI are active. Start tags each gun with its index, hides
 * everything, selects the starting index and refreshes every gun's bullet display.
 */
using UnityEngine;

public class WeaponManager : MonoBehaviour {

	public GameObject[] weapons = null ;
	public Gun[] guns ;
	public GameObject[] targetGUIs ;
	public int index = 0 ;

	public UILabel lbBulletCount ;

	// Use this for initialization
	void Start () {
		
		if( weapons.Length < 3 )
		{
			Debug.LogError ("weapons is not setting") ;
		}

		for( int i=0; i<guns.Length; ++i )
		{
			guns[i].index = i;
		}
		
		HideAll () ;
		SelectWeapon ( index ) ;

		foreach (var item in guns) 
		{
			item.ChangeBulletCount( item.bulletCount ) ;
		}
	}

	public void EnableW( int index )
	{
		if (index == this.index)
						return;
	}
	
	public void DisableW( int index )
	{
	}

	public void Empty()
	{
		DeselectWeapon ( index );
		DisableW (index);
		SelectWeapon(0) ;
	}

	public void ChangeWeapon( int index )
	{
		if (this.index == index)
			return;


		HideAll ();
		SelectWeapon (index);
	}

	/// <summary>
	/// Only activates the weapon. Callers hide the previous one first, as ChangeWeapon and Empty
	/// do.
	/// </summary>
	public void SelectWeapon( int i )
	{
		index = i;
		weapons [index].SetActive (true);
		targetGUIs [index].SetActive (true);
	}

	public void DeselectWeapon( int i )
	{
		weapons [i].SetActive (false);
		targetGUIs [i].SetActive (false);
	}
	
	public Gun GetWeapon( int index )
	{
		// An index at or above the gun count returns null, which GameManager.OnFire checks before
		// firing.
		if (guns.Length <= index) 
		{
			Debug.LogError ("GetWeapon : Invalied index = " + index);
			return null;
		}
		return guns [index];
	}

	public Gun GetCurrWeapon()
	{
		return GetWeapon (index);
	}

	void HideAll()
	{
		for( int i=0; i<weapons.Length; ++i )
		{
			DeselectWeapon( i );
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
