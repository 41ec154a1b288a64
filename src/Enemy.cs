/*
 * Base enemy: entering the attack area sets isAttackArea and calls Attack, whose Fire launches a
 * rocket at "Life Manager" and, while still in the area, schedules the next Attack after
 * attackDelay. Damage from "shot" objects arrives by trigger or collision and lowers hp; at zero
 * Boom runs once, since SetState never leaves the Boom state. An HP bar is made on first damage,
 * follows the enemy in LateUpdate and is destroyed with it.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour
{
	public enum State
	{
		Ready,
		Move,
		Attack,
		Boom
	}

	public enum EffectType
	{
		Once,
		Sequence
	}

	public enum Type
	{
		Air,
		Tank,
		Zeep
	}
	public Type type = Type.Zeep;

	public int fullHp;
	public int hp;
	public GameObject boomEffect;
	public GameObject attackArea;

	public float destroyDelay;

	public GameObject shot;
	public GameObject fireEffect;
	public Transform fireEffectPosition;
	public int fireForce = 8000;

	public EffectType effectType = EffectType.Once;

	public float attackDelay;

	public int attackRatio;

	/// <summary>
	/// Starts in Move; only the Attack state lets CreateShot fire.
	/// </summary>
	protected State state = State.Move;
	protected bool isAttackArea = false;

	EnemyHPBar hpBar = null;

	public void CreateShot()
	{
		if(this.state != State.Attack)
		{
			return;
		}

		if(shot == null)
		{
			print ("shot is null. " + gameObject.name);
			return;
		}

		// Random.Range with ints excludes 100, so attackRatio 30 hits on rolls 0 to 29, 30 in 100.
		bool hit = (Random.Range(0, 100) < this.attackRatio);

		var rocket = (GameObject)Instantiate(this.shot);
		rocket.transform.position = this.fireEffectPosition.position;

		if(!hit)
		{
			var shotEnemy = rocket.GetComponent<ShotEnemy>();
			// A missed rocket has its collider turned off so it cannot hit.
			shotEnemy.Digress();
		}

		var target = GameObject.Find("Life Manager");
		var dir = target.transform.position - rocket.transform.position;
		// The push points from the rocket toward "Life Manager", scaled by fireForce.
		rocket.rigidbody.AddForce(dir.normalized * this.fireForce);

		if(this.fireEffect != null)
		{
			if(this.effectType == EffectType.Once)
			{
				Instantiate(
					this.fireEffect,
					this.fireEffectPosition.position,
					Quaternion.identity
				);
			}
			else if(this.effectType == EffectType.Sequence)
			{
				// Sequence reuses the one effect object instead of spawning copies.
				fireEffect.SetActive(true);
			}
		}
	}

	public virtual void Fire()
	{
		this.CreateShot();

		if(this.isAttackArea)
		{
			StartCoroutine(this.AttackWithDelay(attackDelay));
		}
	}

	public virtual void Move()
	{
		this.SetState(State.Move);
	}

	public virtual void Attack()
	{
		this.SetState(State.Attack);
		this.Fire();
	}

	public virtual void OnAttackTriggerEnter()
	{
		this.Attack();
	}

	public virtual void OnAttackTriggerExit()
	{
	}

	public void OnTriggerEnter(Collider other)
	{
		if(other.collider.tag == "shot")
		{
			Shot s = other.gameObject.GetComponent<Shot>();
			Demage(s.demage,
			       other.collider.transform.position);
		}

		if(other.gameObject != this.attackArea)
		{
			return;
		}

		this.isAttackArea = true;
		this.OnAttackTriggerEnter();
	}

	public void OnTriggerExit(Collider other)
	{
		if(other.gameObject != this.attackArea)
		{
			return;
		}

		this.OnAttackTriggerExit();
		this.isAttackArea = false;
	}

	public void SetState(State s)
	{
		// Boom is final; later state changes are ignored.
		if(this.state == State.Boom)
		{
			return;
		}

		this.state = s;
	}

	public void Demage(int demage, Vector3 position)
	{
		if(this.state == State.Boom)
		{
			return;
		}

		hp -= demage;
		if(hp <= 0)
		{
			Boom(position);
		}

		if(hpBar == null)
		{
			// Create hp bar.

			var o = (GameObject)Instantiate(Resources.Load("Prefabs/Sprite HP Back"));
			hpBar = o.GetComponent<EnemyHPBar>();

		}

		// For example hp 30 of fullHp 100 gives a ratio of 0.3.
		hpBar.ChangeRatio(
			(float)hp / fullHp
		);
	}

	public void OnCollisionEnter(Collision other)
	{
		if(other.collider.tag == "shot")
		{
			Shot s = other.gameObject.GetComponent<Shot>();
			Demage(s.demage,
			       other.collider.transform.position);
		}
	}

	public IEnumerator AttackWithDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		this.Attack();
	}

	IEnumerator SetState(State s, float delay)
	{
		yield return new WaitForSeconds(delay);
		state = s;
	}

	public void Boom(Vector3 position)
	{
		if(this.state == State.Boom)
		{
			return;
		}

		// Vector3.zero means no hit point was given, so the effect uses the enemy's position.
		if(position.Equals(Vector3.zero))
		{
			position = transform.position;
		}

		SetState(State.Boom);

		// Child bodies become physical and solid so the wreck falls apart, while the root collider
		// turns into a trigger and the root body stops moving.
		var rigidbodies = GetComponentsInChildren<Rigidbody>();
		foreach(var r in rigidbodies)
		{
			r.isKinematic = false;
		}

		var colliders = GetComponentsInChildren<Collider>();
		foreach(var c in colliders)
		{
			c.isTrigger = false;
		}

		var thisCollider = GetComponent<Collider>();
		thisCollider.isTrigger = true;

		if(rigidbody != null)
		{
			rigidbody.isKinematic = true;
		}

		if(boomEffect != null)
		{
			Instantiate(boomEffect, position, Quaternion.identity);
		}

		if(audio != null)
		{
			audio.Play();
		}

		Destroy(this.gameObject, destroyDelay);
		KillPoint killPoint = GUIManager.GetKillPoint();

		// Each type credits one slot of AddPoint: Air the first, Tank the second, Zeep the third.
		if(this.type == Type.Zeep)
		{
			killPoint.AddPoint(0, 0, 1);
		}
		else if(this.type == Type.Tank)
		{
			killPoint.AddPoint(0, 1, 0);
		}
		else if(this.type == Type.Air)
		{
			killPoint.AddPoint(1, 0, 0);
		}
	}

	protected virtual void Init()
	{
		hp = fullHp;

		if(boomEffect == null)
		{
			Debug.LogError("boomEffect is null. " + name);
		}
	}

	void OnDestroy()
	{
		if(hpBar != null)
		{
			Destroy(hpBar.gameObject);
		}
	}

	// Use this for initialization
	void Start()
	{
		Init();
	}

	// Update is called once per frame
	void Update()
	{
	}

	void LateUpdate()
	{
		if(hpBar == null)
		{
			return;
		}

		hpBar.Move(transform.position);
	}
}
