namespace AnimalEnums
{
	// The order is fixed: MissionStatsController indexes its sprites by the value and
	// AnimalSelfCreator.getRandomDino maps 0..12 in this order; ToString() is the prefab path.
	public enum Name
	{
		Velociraptor,
		Tyrannosauras,
		Stegosauras,
		Spinosauras,
		Parasaurolophus,
		Diplodocus,
		Compsognathus,
		VELOCIRAPTOR_YOUNG,
		TYRANNOSAURAS_YOUNG,
		STEGOSAURAS_YOUNG,
		SPINOSAURAS_YOUNG,
		PARASAUROLOPHUS_YOUNG,
		DIPLODOCUS_YOUNG
	}
}
