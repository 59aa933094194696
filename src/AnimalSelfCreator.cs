/*
 * Spawns one animal prefab at this marker when the scene starts and links it to a mini mission.
 * The prefab is loaded from Resources by the string form of a Name value: either the configured
 * dinosaurName, or a random pick from the parent LevelsTarget's list or from a fixed table chosen
 * by mission number. The spawned AnimalController gets its flags, starting state and mini mission
 * from here, and the marker's own renderer is then hidden. levelTarget has to be looked up before
 * instantiateAnimal runs, because the random pick reads it.
 */
using UnityEngine;
using AnimalEnums;

public class AnimalSelfCreator : MonoBehaviour{

    /// <summary>
    /// Its ToString() is the Resources path of the prefab; when isRandom is set, the random pick
    /// overwrites this field.
    /// </summary>
    public Name dinosaurName;
    public Transform preferedDestination;
    public bool isObjectiveDino;
    public bool isTargetDino;
    public bool isRandom;
    public bool isOptionalDino=true;

    /// <summary>
    /// Written to the spawned controller's State before the controller runs any behaviour.
    /// </summary>
    public States StartingStance;
    private AnimalController animalController;
    public MiniMission minimission;
    private LevelsTarget levelTarget;
         
        void Start () {
            var currentMission = MissionManager.currentMission.missionInfo;
            GameObject _animalInstance = null;
            // Null when no parent has a LevelsTarget; in that case getRandomDino falls back to its
            // numbered table.
            levelTarget = gameObject.GetComponentInParent<LevelsTarget>();
            _animalInstance = instantiateAnimal(gameObject);
            // The loaded prefab must carry an AnimalController, since every following line uses
            // it.
            animalController = _animalInstance.GetComponent<AnimalController>();
            animalController.isTargetDino=isTargetDino;
            animalController.isOptionalDino = isOptionalDino;
            // The mission gets the instance first, and the controller then gets a reference back
            // to the same mission.
            minimission.addAnimal(_animalInstance);
            animalController.miniMission = minimission;
            // Hides the marker's mesh so only the spawned animal is seen; markers without a
            // Renderer are skipped.
            if (GetComponent<Renderer>()) {
                GetComponent<Renderer>().enabled=false;
            }
            if (isObjectiveDino) {
                minimission.addObjectiveDinoTagetPoint (animalController);
            }
        }

        void Update () {
            
        }

        public GameObject instantiateAnimal(GameObject marker)
        {
            // A missing marker spawns nothing and returns null.
            if (!marker) return null;
            GameObject _animalInstance = null;
            string _dinosaurName = dinosaurName.ToString();
            if (isRandom)
            {
                // Stored back into the field so getName below works on the same value that was
                // loaded.
                dinosaurName = getRandomDino();
                _dinosaurName = dinosaurName.ToString();
            }
            _animalInstance = (GameObject)Instantiate(Resources.Load(_dinosaurName), marker.transform.position, marker.transform.rotation);
            // getName folds young variants into adult names, e.g. SPINOSAURAS_YOUNG loads the
            // young prefab but the controller's name is Spinosauras.
            _animalInstance.GetComponent<AnimalController>().name = getName(dinosaurName);
            _animalInstance.GetComponent<AnimalController>().State=StartingStance;

            return _animalInstance;
        }

        public Name getRandomDino(){
            int randmize=0;
            // A parent LevelsTarget takes precedence, and any index of its list can come out
            // because the int upper bound of Random.Range is exclusive.
            if(levelTarget){
                randmize = UnityEngine.Random.Range(0,levelTarget.randomAnimalList.Count);
                return levelTarget.randomAnimalList[randmize];
            }

            // Int Random.Range excludes its maximum, so missions below 5 draw 7 to 12 (young
            // variants only), while later missions draw 0 to 12 (adults and Compsognathus as
            // well); e.g. mission 3 with a roll of 9 gives STEGOSAURAS_YOUNG.
            if(UserPrefs.currentMissionNo < 5){
                randmize = Random.Range(7,13);
            } else{
                randmize = Random.Range(0,13);
            }
            
            switch(randmize){
                case 0:
                        return Name.Velociraptor;
                case 1:
                        return Name.Tyrannosauras;
                case 2:
                        return Name.Stegosauras;
                case 3:
                        return Name.Spinosauras;
                case 4:
                        return Name.Parasaurolophus;
                case 5:
                        return Name.Diplodocus;
                case 6:
                        return Name.Compsognathus;
                case 7:
                        return Name.VELOCIRAPTOR_YOUNG;
                case 8:
                        return Name.TYRANNOSAURAS_YOUNG;
                case 9:
                        return Name.STEGOSAURAS_YOUNG;
                case 10:
                        return Name.SPINOSAURAS_YOUNG;
                case 11:
                        return Name.PARASAUROLOPHUS_YOUNG;
                case 12:
                        return Name.DIPLODOCUS_YOUNG;
                default:
                        return Name.DIPLODOCUS_YOUNG;
            }
        }

        /// <summary>
        /// Adults map to themselves and young variants to their adult. Any other value,
        /// Compsognathus included, falls to the default and returns Compsognathus.
        /// </summary>
        private Name getName(Name name){

            switch(name){
                 case Name.VELOCIRAPTOR_YOUNG:
                        return Name.Velociraptor; 
                case Name.TYRANNOSAURAS_YOUNG:
                        return Name.Tyrannosauras;
                case Name.STEGOSAURAS_YOUNG:
                        return Name.Stegosauras;
                case Name.SPINOSAURAS_YOUNG:
                        return Name.Spinosauras;
                case Name.PARASAUROLOPHUS_YOUNG:
                        return Name.Parasaurolophus;
                case Name.DIPLODOCUS_YOUNG:
                        return Name.Diplodocus;

                case Name.Velociraptor:
                        return Name.Velociraptor;
                case Name.Tyrannosauras:
                        return Name.Tyrannosauras;
                case Name.Stegosauras:
                        return Name.Stegosauras;
                case Name.Spinosauras:
                        return Name.Spinosauras;
                case Name.Parasaurolophus:
                        return Name.Parasaurolophus;
                case Name.Diplodocus:
                        return Name.Diplodocus;
                default:
                        return Name.Compsognathus;
            }
        }	
}
