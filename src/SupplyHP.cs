using UnityEngine;

public class SupplyHP : Supply
{
	public int addHP;

	public override void OnSupply()
	{
		LifeManager.AddHP(addHP);
	}

	protected override string GetText()
	{
		return "+" + addHP;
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
