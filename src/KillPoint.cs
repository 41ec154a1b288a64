/*
 * Tracks kill counts for air, tank and zeep and their total, and rewrites every label whenever a
 * count changes. AddPoint adds deltas and passes the sums through SetPoint.
 */
using UnityEngine;

public class KillPoint : MonoBehaviour
{
	public UILabel lbKillPoint;

	public UILabel lbTotal;
	public UILabel lbAir;
	public UILabel lbTank;
	public UILabel lbZeep;

	int total;
	int air;
	int tank;
	int zeep;

	// Use this for initialization
	void Start()
	{
        SetPoint(0, 0, 0);
	}

	// Update is called once per frame
	void Update()
	{

	}

	public int GetTotal()
	{
		return total;
	}

	public void AddPoint(int air, int tank, int zeep)
	{
		SetPoint(this.air + air, this.tank + tank, this.zeep + zeep);
	}

	public void SetPoint(int air, int tank, int zeep)
	{
		this.air = air;
		this.tank = tank;
		this.zeep = zeep;
		// The total is recomputed from the three counts each time, so 2, 1 and 0 give 3, and it is
		// shown on two labels.
		this.total = air + tank + zeep;

		lbTotal.text = total.ToString();
		lbAir.text = air.ToString();
		lbTank.text = tank.ToString();
		lbZeep.text = zeep.ToString();

		lbKillPoint.text = total.ToString();
	}
}
