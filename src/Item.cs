using UnityEngine;
using UnityEngine.UI;
using CoverShooter;

public class Item : MonoBehaviour {

	//Перечисления для объектов
	public enum ItemObject {Ammo, Heal,Grenade}
	//Перечисления для бойеприпасов
	public enum Ammo {Rifle, Sniper}

	//Объявляем переменные (тип предмета, эффект, тип патронов, звуки при подборе)
	public ItemObject item;
    public Ammo ammo;
    public int effect;
	public AudioClip clip;

    void OnTriggerEnter(Collider other)
	{
		//Если игрок столкнулся с предметом
		if (other.tag == "Player") {

			//Если тип объекта аптечка
			if (item == ItemObject.Heal)
			{
				CharacterHealth health = other.GetComponent<CharacterHealth>();

				//Если восстановлено максимальное количество хп то ничего не делаем
				if (health.Health == health.MaxHealth)
				{
					// At full health the medkit is kept so it can be taken later.
					return;
				}

				health.Health += effect;

				//Если полоска хп стала больше максимальной значение востанавливаем на максимум
				if (health.Health > health.MaxHealth)
				{
					// Clamp, e.g. 90 of 100 plus 25 gives 100, not 115.
					health.Health = health.MaxHealth;
				}

				Destroy(gameObject);
			}

			//Выполняем эти действия иначе
			else if (item == ItemObject.Ammo) {
				
				WeaponDescription[] guns = other.GetComponent<CharacterMotor>().Weapons;
				bool picked = false;
				//Отслеживаем массив слотов с оружием
				foreach (WeaponDescription g in guns)
				{
					// Every weapon slot must hold an item with a Gun component.
					Gun gun = g.Item.GetComponent<Gun>();

					//Ищем совпадения по имени оружия с типом патронов у предмета
					if (gun.Name == ammo.ToString())
					{
						gun.Ammo += effect;
						picked = true;
						Destroy(gameObject);
					}
				}
				// Without a matching gun the item stays and no pickup sound plays.
				if (!picked)
					return;
			}

			else
			{
				//Добавляем гранаты
				other.GetComponent<CharacterMotor>().Grenade.Ammo += effect;
				Destroy(gameObject);
			}

			//После анализа доп. действий воспроизводим звук подбора
			AudioSource.PlayClipAtPoint(clip, transform.position);
		}
	}
}
