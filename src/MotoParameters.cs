/*
 * Holds the same motor, drive, rotation, speed-limit and wheel fields as MotoBuilder, without any
 * geometry or part handling. In the editor, ticking loadData copies one GameData entry into these
 * fields the same way MotoBuilder does.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MotoParameters : MonoBehaviour
{
    [Header("Механика")]

    [Header("Загрузка данных из GameData")]
    [Space(10)]
    public GameData gameData;
    public int motoIndex;
    public bool loadData;

    public bool FrontDrive;

    [Header("Задний/передний приводы")]
    public bool BackDrive = true;

    [Header("Мотор мотоцикла")]
    public float Acceleration = 2000.0f;
    public float MaxSpeed = 30.0f;
    public float MaxSpeedBack = 30.0f;
    public float BrakingForce = 20.0f;
    public float Nitro = 400f;

    [Header("Вращение мотоцикла вперёд/назад")]
    public float AngularForceForward = 80.0f;
    public float AngularForceBackward = 80.0f;

    [Header("Ограничение скорости")]
    public float VelocityLimit = 100.0f;

    [Header("Усилие отламывания колёс")]
    public float DetractForceFrontWheel = 20.0f;
    public float DetractForceBackWheel = 20.0f;

    void Update()
    {
        // The one-drive rule runs before the editor check, so unlike MotoBuilder it also applies
        // in built players.
        if (!BackDrive && !FrontDrive)
            BackDrive = true;

        if (!Application.isEditor)
            return;
        DataWork();
    }

    private void DataWork()
    {
        if (!loadData) return;
        // Cleared first, so an out-of-range motoIndex still ends the request, and Nitro is fixed
        // at 400 regardless of the entry.
        loadData = false;
        GameData.BikeData[] bikes;
        bikes = gameData._BikeData.ToArray();

        if (motoIndex < 0 || motoIndex >= bikes.Length)
            return;

        Acceleration = bikes[motoIndex].Acceleration;
        MaxSpeed = bikes[motoIndex].MaxSpeed;
        MaxSpeedBack = bikes[motoIndex].BackwardMaxSpeedFactor;
        BrakingForce = bikes[motoIndex].BrakingForce;
        Nitro = 400.0f;
        AngularForceForward = bikes[motoIndex].AngularVelocityForceForward;
        AngularForceBackward = bikes[motoIndex].AngularVelocityForceBackward;
        VelocityLimit = bikes[motoIndex].VelocityLimit;
        DetractForceFrontWheel = bikes[motoIndex].DestFrontWheel;
        DetractForceBackWheel = bikes[motoIndex].DestBackWheel;
    }
}
