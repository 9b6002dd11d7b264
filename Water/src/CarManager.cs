/*
 * Holds a Car for every car prefab of GameContext and which of them the garage shows. Next and
 * previous go round the list. Building it sets the static Instance; GameContext and GameDataGet
 * must be ready before it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarManager
{
    public static CarManager Instance;
    public List<Car> cars = new List<Car>();
    private int currentIndex;

    public CarManager()
    {
        Instance = this;
        for (int i = 0; i < GameContext.gameContext.prefabs.Length; i++)
        {
            // The colour the model is painted in becomes the car's first colour.
            Color defaultColor = GameContext.gameContext.prefabs[i].GetComponent<PlayShare>().bodyMaterial.GetColor("_DiffuseColor");
            cars.Add(new Car(i, defaultColor));
        }
        // As with the first map, the first car is the player's from the start.
        if (cars[0].Locked)
        {
            cars[0].Locked = false;
        }
        currentColor = currentCar.color;
    }

    public Car currentCar
    {
        get { return cars[currentIndex]; }
        set { currentIndex = cars.IndexOf(value); }
    }

    public Color currentColor { get; set; }

    public Car GetNextCar()
    {
        currentIndex = (currentIndex + 1) % cars.Count;
        return currentCar;
    }

    public Car GetPreCar()
    {
        currentIndex = (currentIndex + cars.Count - 1) % cars.Count;
        return currentCar;
    }
}
