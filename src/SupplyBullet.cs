using UnityEngine;

// Bullet Supply of Gun
public class SupplyBullet : Supply
{
	public int weaponIndex;
	public int addCount;

	public override void OnSupply()
	{
		// GameManager
		var gm = GameObject.Find("GameManager");
		if(gm != null)
		{
			var wm = gm.GetComponent<WeaponManager>();
			if(wm != null)
			{
				// Gun
				var gun = wm.GetWeapon(this.weaponIndex);
				// Throws when weaponIndex has no weapon; AddBullet also turns on an emptied
				// weapon.
				gun.AddBullet(this.addCount);
			}
		}
	}

	protected override string GetText()
	{
		return "+" + addCount;
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		this.rigidbody.AddForce(Vector3.down * gravityScale * Time.deltaTime);
	}
}
