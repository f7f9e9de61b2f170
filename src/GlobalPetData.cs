/*
 * Names three fixed ids and fetches fight data for an id from DataPort.pet.
 */
using UnityEngine;

public static class GlobalPetData 
{
  public const int PLAYER_ID = 1001;
  public const int TOWER_ID = 1002;
  public const int FAIRY_ID = 1003;

  public static Fight_pet PetFightData(int id)
  {
    return DataPort.pet.getPetData(id, 0);
  }
}
