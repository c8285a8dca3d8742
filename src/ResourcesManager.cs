using System.Collections.Generic;
using UnityEngine;

public class ResourcesManager : MonoBehaviour
{
	public const int THRESHOLD = 5; //limiar de acionamento do evento emergencial
	private const int INITIAL_HAPPINESS = 85;
	private const int INITIAL_PEOPLE = 5;

	public const float CONSUMO_PESSOA = 1.5f; //multiplicador para quantidade de comida consumida por rodada.
	public enum Tipo
	{
		Food = 0,
		Scrap = 1,
		Science = 2,
		Bananas = 3,
		People = 4,
		Happiness = 5
	}

	public static ResourcesManager instance { get; private set; }

	public static int INITIAL_AD_VIEWED = -70;
	public static int PERIODO_AD = 100;
	public int adViewed = INITIAL_AD_VIEWED;

	public int peopleCount { get { return (people != null ? people.Count : 0); } }
	public float happinessAvg {
		get {
			if (people == null || people.Count == 0) return 0;
			float avg = 0;
			foreach (Character c in people) avg += c.happiness;
			avg /= people.Count;
			return avg;
		}
	}
	public float highestLoyalty {
		get {
			if (people == null || people.Count == 0) return 0;
			float loy = 0;
			foreach (Character c in people) {
				if (c.loyalty > loy) loy = c.loyalty;
			}
			return loy;
		}
	}


    public int refusedAds = 0;
    public int reset = 0;

	public int science;
	public int bananens;
	public int scrap;
	public int ductTape;
	public int food;

	public List<Character> people;
	public List<Character> infelizes;
	public List<Character> carryParty;
	public Character desleal = null;

	public int consumo = 0;

	public Event evento; //evento selecionado

	private int checkEmergencial = 0;
	private int PERIODO_EMERGENCIAL = 20; //delay para próxima checagem de evento emergencial.
	private int dicaCooldown = 10;

	public bool inicial = true;

	private int checkControle = 5;

	private void Awake()
	{
		// Only the first instance creates the list and becomes the singleton. Later copies destroy
		// their own object, so state survives scene loads on the first one.
		if (instance == null)
		{
			people = new List<Character>();
            instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		if (inicial) Initiate(false);
	}

	/// <summary>
	/// A win keeps stored rocket resources and the carried party for the next round. Otherwise a
	/// fresh colony of five monkeys of one random species starts. Science, scrap and food are read
	/// for the previous reset index, so reset must already be incremented.
	/// </summary>
	public void Initiate(bool win = false)
	{
		inicial = false;
		bananens = 0;
		ductTape = 0;
		adViewed = INITIAL_AD_VIEWED;
		refusedAds = 0;

		if (!win){
			science = 5;
			scrap = 5;
			food = 10;

			people = new List<Character>();
			Character[] p = new Character[INITIAL_PEOPLE]; //levará 5 macacos no início
			// Range with int bounds excludes 3, so only the first three species values are drawn.
			// Anything else falls to the default case.
			Character.Species r = (Character.Species)Random.Range(0, 3); //raça aleatória
			for (int x = 0; x < p.Length; x++) {
				switch (r) {
				case Character.Species.Gorilla:
					p[x] = new Gorilla();
					break;
				case Character.Species.Chimpanzee:
					p[x] = new Chimpanzee();
					break;
				case Character.Species.Orangutan:
					p[x] = new Orangutan();
					break;
				default:
					p[x] = new Bonobo();
					break;
				}
				p[x].happiness = INITIAL_HAPPINESS; //85% de felicidade para os primeiros macacos
				AddCharacter(p[x]);
			}
		} else {
			science = RocketBayArea.GetArmazenamentoFoguete(Tipo.Science, reset - 1);
			scrap = RocketBayArea.GetArmazenamentoFoguete(Tipo.Scrap, reset - 1);
			food = RocketBayArea.GetArmazenamentoFoguete(Tipo.Food, reset - 1);

			// If no party was carried, the previous people list is kept as is.
			if(carryParty != null && carryParty.Count > 0){
				people = carryParty;
			}
		}
		// The carried list is always replaced, so a carried party is used for one restart only.
		carryParty = new List<Character>();

		if (GameManager.AtualizaResources != null) GameManager.AtualizaResources(false);
	}
		
	//adiciona ou subtrai lealdade dos personagens
	public void ChangeLoyalty(int loyalty)
	{
		Event e = GameManager.instance.GetEvent();
		List<Character> p;
		// Loyalty changes target the current event's party when it has one, otherwise the whole
		// colony, and are clamped to 0..100.
		if (e != null && e.party.Count > 0){
			p = e.party;
		}else {
			p = people;
		}

		foreach(Character person in p)
		{
			person.loyalty = Mathf.Clamp(person.loyalty + loyalty, 0, 100);
		}
	}

    //adiciona ou subtrai felicidade dos personagens
    public void ChangeHappiness(int happiness)
    {
        foreach (Character person in people)
        {
            person.happiness = Mathf.Clamp(person.happiness + happiness, 0, 100);

        }
    }

  //adiciona o personagem logo após os da mesma espécie
	public void AddCharacter(Character character) {
		bool found = false;
		for (int x = 0; x < people.Count; x++) {
			if (!found) {
				if (people [x].GetType().Equals(character.GetType())) {
					found = true;
				}
			} else if (!people [x].GetType().Equals(character.GetType())) {
                people.Insert(x, character);
                return;
			}
		}
		people.Add (character);
	}

	/// <summary>
	/// Counts runs of equal species, so it equals the number of distinct species only while
	/// AddCharacter's grouping holds.
	/// </summary>
	public int RaceCount() {
		int c = 0;
		Character.Species? l = null;
		for (int x = 0; x < people.Count; x++) {
			if (!people [x].species.Equals(l)) {
				c++;
				l = people [x].species;
			}
		}
		return c;
	}

	//verificação dos grupos selecionáveis em algum evento
	public int[] GetParties() {
		// One slot per species value; the last, Any, holds the total of idle characters.
		// Indexing by species assumes the enum values run from 0 with no gaps.
		int[] p = new int[System.Enum.GetValues (typeof(Character.Species)).Length];
		foreach (Character c in people) {
			if (!c.busy) {
				p [(int)c.species]++;
				p [p.Length - 1]++;
			}
		}

		return p;
	}

	//verifica espécie aleatória para seleção como grupo aleatório
	public Character.Species GetRandomSpecies() {
		return people [Random.Range (0, people.Count)].species;
	}

	//valor de todos os personagens sem tarefa
	public int GetTotalIdle() {
		int t = 0;
		foreach (Character c in people) {
			if (!c.busy) t++;
		}
		return t;
	}

	//adquire quantidade de recurso consultado
	public int GetResource(Tipo tipo) {
		switch (tipo) {
		case Tipo.Food:
			return food;
		case Tipo.Scrap:
			return scrap;
		case Tipo.Science:
			return science;
		case Tipo.Bananas:
			return bananens;
		case Tipo.People:
			return peopleCount;
		case Tipo.Happiness:
			return Mathf.RoundToInt (happinessAvg);
		}
		return 0;
	}

	//abre lista para seleção de grupo, sem ação pré definida antes da seleção
	public void SelectPartyPanel(Event evento, GameObject panelArea, System.Action cancel = null) {
		SelectPartyPanel (evento, panelArea, null, cancel);
	}

	//abre lista para seleção do grupo para cumprimento do evento
	public void SelectPartyPanel(Event evento, GameObject panelArea, System.Action preaction, System.Action cancel) {
		// Does nothing unless the game is in MAP_ACTION_STATE, so two selection panels can't be
		// open at once. PARTY_SELECTION_STATE is set before the panel is built.
		if (!GameManager.instance.state.Equals(GameManager.MAP_ACTION_STATE)) return; //verifica que não tem nenhum painel de seleção de grupo aberto
		GameManager.instance.SetState (GameManager.PARTY_SELECTION_STATE);
			
		this.evento = evento;
		int[] partys = GetParties ();

		if (partys.Length > 0) {
			
			GameObject canvas = GameObject.FindGameObjectWithTag ("CanvasGeral");
			GameObject menu = (GameObject)Instantiate (Resources.Load ("PanelCharSelect"));
			menu.transform.SetParent (canvas.transform, false);
			for (int i = 0; i < partys.Length; i++) {
				if (partys [i] > 0) {
					
					// For events with a strict minimum, groups smaller than needed are hidden.
					// Otherwise the button shows the smaller of the group size and the need.
					if (!evento.neededMinimo || partys [i] >= evento.needed) {
						GameObject option = (GameObject)Instantiate (Resources.Load ("CharButton"));
						option.GetComponentInChildren<UnityEngine.UI.Text> ().text = Mathf.Min (partys [i], evento.needed).ToString () + " " + LocalizationManager.instance.Text (((Character.Species)i).ToString ());
						option.GetComponentInChildren<PartySelectButton> ().species = (Character.Species)i;
						option.GetComponentInChildren<PartySelectButton> ().panelArea = panelArea;
						option.GetComponentInChildren<PartySelectButton> ().select = preaction;
						option.transform.SetParent (menu.transform.GetChild (1).transform, false);
					}
				}
			}

			//fecha janela se nenhum grupo for escolhido
			GameObject cancelOption = (GameObject)Instantiate (Resources.Load ("CharCancelButton"));
			cancelOption.GetComponentInChildren<PartySelectButton> ().panelArea = panelArea;
			cancelOption.GetComponentInChildren<PartySelectButton> ().cancel = cancel;
			cancelOption.transform.SetParent (menu.transform.GetChild (1).transform, false);
		}
	}

	//determina grupo presente no evento e coloca-os para ocupados por um periodo, baseado na velocidade do grupo. Mais velocidade = menos tempo ocupado.
	//grupo com lealdade abaixo de 40% corre risco de tomarem a ação por conta própria e realizarem o evento
	public void SetParty(Character.Species species) { 
		GameManager.instance.SetState (GameManager.MAP_STATE);

		int speed = 0;
		// Fills the party in list order until the event's need is met or the list ends, taking
		// only idle characters of the chosen species, or any species for Any. The party can end up
		// smaller than needed.
		for (int x = 0; evento.party.Count < evento.needed && x < people.Count; x++) {
			if (people [x].species.Equals (species) || species.Equals(Character.Species.Any)) {
				if (!people [x].busy) {
					evento.party.Add (people [x]);
					people [x].busy = true;
					speed += people [x].speed;
				}
			}
		}
		speed /= evento.party.Count;
		// Divides the party's summed speed by its size to get the average, then pulls dueDay
		// earlier by that many days, never earlier than today. Example: speeds 3, 5 and 4 sum to
		// 12, average 4, so due day 20 becomes 16. If no idle character matched, the party is
		// empty and this division throws.
		evento.dueDay = (uint)Mathf.Clamp (evento.dueDay - speed, GameManager.instance.dia, evento.dueDay);
		// A party with average loyalty under 40 may act on its own: the chance grows as loyalty
		// drops. At loyalty 10, Range(0,40) beats it for values 11 to 39, so 29 of 40 rolls
		// trigger the bad result.
		if (evento.partyLoyalty < 40 && Random.Range(0, 40) > evento.partyLoyalty) {
            evento.BadResult();
		}
		GameManager.instance.AddEvent (evento);

		if (GetTotalIdle () == 0) {
			GameManager.instance.SetState (GameManager.EVENT_STATE);
		}
		GameManager.instance.Save ();
	}

	private Character GetFirstIdle() {
		Character c = null;
		for (int x = 0; c == null && x < people.Count; x++) {
			if (!people [x].busy) {
				c = people [x];
			}
		}
		return c;
	}

	public Character GetCharacter(int id) {
		Character p = null;
		for (int x = 0; p == null && x < people.Count; x++) {
			if (people [x].id == id) {
				p = people [x];
			}
		}
		return p;
	}

	//verifica se tem evento emergencial e retorna ele pra game manager.
	public Event GetEventoEmergencial() {

		Event e = GetEventoAdReward ();

		// Only one in three eligible calls produces an emergency, and only when the cooldown is
		// zero. Losing people is checked before food, so it wins when both are low.
		if (e == null && checkEmergencial == 0 && Random.value < 0.3f) {
			if (people.Count < THRESHOLD)
			{
				e = GetEmergencialPeople();
				checkEmergencial = PERIODO_EMERGENCIAL;
			}
			else if (food <= THRESHOLD)
			{
				e = GetEmergencialFood();
				checkEmergencial = PERIODO_EMERGENCIAL;
			}

		}
		// The cooldown set above is decremented in this same call, so the next check comes
		// PERIODO_EMERGENCIAL calls later.
		if (checkEmergencial > 0) checkEmergencial--; //decrementa a variável de período de checagem de eventos emergenciais se ela não chegar a zero

		return e;
	}

	//todo evento com botão de anuncio é invocado aqui
	private Event GetEventoAdReward() {
		// While the ad period hasn't passed, or while an ad refusal still counts down, no ad event
		// is offered, and each call spends one day of the refusal count. Example: adViewed -70
		// plus PERIODO_AD 100 puts the first possible ad on day 30.
		if (GameManager.instance.dia < adViewed + PERIODO_AD || refusedAds > 0) { //evita que o anúncio seja invocado antes de 100 dias seguidos.
            refusedAds--;
            // Logs refusedAds + 1 because the counter was already decremented above.
            Debug.Log((GameManager.instance.dia <= adViewed + PERIODO_AD ? "Next ad available on day " + (adViewed + PERIODO_AD) : string.Empty) + (refusedAds + 1 > 0 ? " You refused an ad, It will show again in " + (refusedAds+1).ToString() + " days" : string.Empty));
            return null;
		}

		Event a = null;

        // Only on days whose remainder mod 15 is 12 to 14, so the help offer doesn't show right
        // before the shortage itself. Example: 5 monkeys need 7.5 food, so food 7 or less
        // qualifies.
        if (a == null && food < peopleCount * CONSUMO_PESSOA && GameManager.instance.dia % GameManager.CONSUMO_PERIOD >= 12)
        { //invoca evento de ajuda em falta de comida. Isso principalmente para comportar o exited quando não tem macacos. Mas também evita que o evento apareça na véspera da falta.
            a = new Event("rm.food_stock_low_help_with_that");
			a.specificMonkey = "StudyingOrangutan";
			a.options.Add(new Option("rm.help_pls", 0, 0, 0, 0, 0, 0, "rm_drrdf"));
			a.options[a.options.Count - 1].ad = true;
			a.options.Add(new Option("rm.no_thanks", 0, 0, 0, 0, 0, 0, "rm_drfs"));
        }
          
        if (a == null && peopleCount < THRESHOLD)
        { //invoca evento de ajuda aos últimos macacos. Ajuda a evitar de chegar na tela de exited para poder jogar
            a = new Event("rm.small_tribe");
			a.specificMonkey = "StudyingOrangutan";
			a.options.Add(new Option("rm.help_pls", 0, 0, 0, 0, 0, 0, "rm_drrdp"));
			a.options[a.options.Count - 1].ad = true;
			a.options.Add(new Option("rm.no_thanks", 0, 0, 0, 0, 0, 0, "rm_drfs"));
        }
        
        if (a == null && happinessAvg < 45)
        { //invoca pedido para levantar o moral dos macacos caso ele esteja em menos de 45%
            a = new Event("rm.unhappy_cheer_things_up");
			a.specificMonkey = "StudyingOrangutan";
            a.options.Add(new Option("rm.yes_pls", 0, 0, 0, 0, 0, 0, "rm_drrdh"));
			a.options[a.options.Count - 1].ad = true;
			a.options.Add(new Option("rm.no_thanks", 0, 0, 0, 0, 0, 0, "rm_drfs"));
        }
        

        // Fallback offers a bonus for whichever of food, scrap or science is lowest. Ties go to
        // food first, then scrap, and one branch always matches, so an ad event is always produced
        // once the gates above pass.
        if (a == null) { // Caso não tenha nenhum outro evento com anuncio, aqui é o fallback dos eventos com anuncio, invocando eventos cíclicos
			if (food <= scrap && food <= science) {
				a = new Event ("rm.offer_food");
				a.specificMonkey = "StudyingOrangutan";
				a.options.Add (new Option ("rm.lets_hear_it", 0, 0, 0, 0, 0, 0, "rm_drrdfxtr"));
				a.options [a.options.Count - 1].ad = true;
				a.options.Add (new Option ("rm.no_thanks", 0, 0, 0, 0, 0, 0, "rm_drfsbg"));
			} else if (scrap <= food && scrap <= science) {
				a = new Event ("rm.offer_scrap");
				a.specificMonkey = "StudyingOrangutan";
				a.options.Add (new Option ("rm.lets_hear_it", 0, 0, 0, 0, 0, 0, "rm_drrdscrp"));
				a.options [a.options.Count - 1].ad = true;
				a.options.Add (new Option ("rm.no_thanks", 0, 0, 0, 0, 0, 0, "rm_drfsbg"));
			} else if (science <= food && science <= scrap) {
				a = new Event ("rm.offer_science");
				a.specificMonkey = "StudyingOrangutan";
				a.options.Add (new Option ("rm.lets_hear_it", 0, 0, 0, 0, 0, 0, "rm_drrdscnc"));
				a.options [a.options.Count - 1].ad = true;
				a.options.Add (new Option ("rm.no_thanks", 0, 0, 0, 0, 0, 0, "rm_drfsbg"));
			}
		}
		// Restarts the ad period from today whenever any ad event is offered, whether or not the
		// player accepts it.
		if (a != null)
			adViewed = (int)GameManager.instance.dia;
		return a;
	}

	//seleciona aleatoriamente um dos eventos emergenciais a ser invocado
	private Event GetEmergencialPeople()
	{
		Event e = null;
		float prob = Random.value;
		// 60% invite, 30% not enough people, 10% nomads.
		if (prob < 0.6f)
		{
			e = new Event("rm.fewer_people_invite_more");
			e.options.Add(new Option("rm.let_me_take_care", 0, 0, 0, 0, 0, 0, "rm_pnmp"));
			e.options.Add(new Option("rm.look_into_later", 0, 0, 0, 0, 0, 0, null));
			e.options.Add(new Option("rm.how_do_that", 0, 0, 0, 0, 0, 0, "rm_pnfqpplhpns"));
		}
		else if (prob < 0.9f)
		{
			e = new Event("rm.not_enough_people");
			e.options.Add(new Option("rm.any_retired", 0, 0, 0, 0, 0, -2, "rm_hrrtrd"));
			e.options.Add(new Option("rm.take_care_soon", 0, 0, 0, 0, 0, 0, "rm_pnmp"));
		}
		else {
			e = Event.GetEventoNomades();
		}

		return e;
	}

	//seleciona aleatoriamente um dos eventos emergenciais a ser invocado
	private Event GetEmergencialFood()
	{
		Event e = null;
		float prob = Random.value;
		// Thresholds split one roll: 30% low reserves, 30% running out, 20% newcomers bringing
		// food, 20% mushrooms.
		if (prob < 0.3f)
		{
			e = new Event("rm.food_reserves_low");
			if (scrap > 10) e.options.Add(new Option("rm.should_trade_woods", 0, 0, 0, 0, 0, 0, "rm_trdfd"));
			e.options.Add(new Option("rm.must_ration", 0, 0, 0, 1, 1, -3 , null));
			e.options.Add(new Option("rm.look_into_soon", 0, 0, 0, 0, 0, 0, "rm_pnmp"));
		}
		else if (prob < 0.6f)
		{
			e = new Event("rm.running_out_food");
			if (bananens > 10) e.options.Add(new Option("rm.eat_bananas", 0, -1, 0, 1, 0, 2, null));
			e.options.Add(new Option("rm.must_ration", 0, 0, 0, 1, 0, -1, null));
			e.options.Add(new Option("rm.look_into_soon", 0, 0, 0, 1, 0, 0, "rm_pnmp"));
		}
		else if (prob < 0.8f) {
			e = new Event ("rm.monkeys_offer_food_live_here");
			e.options.Add (new Option ("rm.make_yourselves_at_home", 0, 0, 0, 2, 0, 1, "rm_fdnmds"));
			e.options.Add (new Option ("rm.already_too_much_people", 0, 0, 0, 0, 0, -1, null));
		}
		else {
			e = new Event ("rm.found_mushrooms_growing");
			e.options.Add (new Option ("rm.not_safe_dont_eat", 0, 0, 0, 0, 0, -1, null));
			e.options.Add (new Option ("rm.dont_look_dangerous_try_them", 0, 0, 0, 1, 0, 0, null));
		}

		return e;
	}

	private Event GetEmergencialScrap()
	{
		return null;
	}

	private Event GetEmergencialScience()
	{

		return null;
	}

	private Event GetEmergencialBananens()
	{

		return null;
	}

	//seleciona aleatoriamente um dos eventos de dicas a ser invocado
	public Event GetEventoDica()
	{

		List<Event> eventosDica = new List<Event>();

        // After each tip, ten calls pass before another can show, and then each call has only a
        // 15% chance.
        if(dicaCooldown > 0)
        {
            dicaCooldown--;
            return null;
        }

        if (Random.value > 0.15f) return null; //reduz a probabilidade de eventos de dica aparecerem


        dicaCooldown = 10;

		Event e;
		if (food < peopleCount * 2)
		{
            if (ForestArea.instance.level < 3)
            {
                e = new Event("rm.upgrade_forest_tip");
                e.options.Add(new Option("rm.good_idea"));
                eventosDica.Add(e);
            }
			if (!FarmArea.instance.colonized && !FarmArea.instance.colonizing)
			{
				e = new Event("rm.farm_colonizing_tip");
                e.options.Add(new Option("rm.good_idea"));
                eventosDica.Add(e);
			}
			if (FarmArea.instance.colonized)
			{
				if (FarmArea.instance.level < 3)
                {
					e = new Event("rm.upgrade_farm_tip");
                    e.options.Add(new Option("rm.thanks_tip"));
                    eventosDica.Add(e);
				}

				if (FarmArea.instance.cropState == FarmArea.State.Empty) { 
					e = new Event("rm.farm_plant_harvest_tip");
                    e.options.Add(new Option("rm.good_know"));
                    eventosDica.Add(e);
				}
			}

		}
		if (scrap < 10)
		{
			if (!MallArea.instance.colonized)
			{
				e = new Event("rm.mall_tip");
                e.options.Add(new Option("rm.good_know"));
                eventosDica.Add(e);
			}
			else
			{
				if (MallArea.instance.level < 3)
				{
					e = new Event("rm.mall_upgrade_tip");
                    e.options.Add(new Option("rm.good_know"));
                    eventosDica.Add(e);
				}
				e = new Event("rm.mall_shopping_tip");
                e.options.Add(new Option("rm.thanks_tip"));
                eventosDica.Add(e);
			}
		}
		if (science < 10)
		{
			if (!LibraryArea.instance.scouted)
			{
				e = new Event("rm.library_tip");
                e.options.Add(new Option("rm.thanks_tip"));
                eventosDica.Add(e);
			} else if (LibraryArea.instance.colonized && LibraryArea.instance.level < 3) {
				e = new Event("rm.library_upgrade_tip");
                e.options.Add(new Option("rm.good_idea"));
                eventosDica.Add(e);
			}

			if (!HospitalArea.instance.scouted)
			{
				e = new Event("rm.hospital_tip");
                e.options.Add(new Option("rm.true"));
                eventosDica.Add(e);
			} else if (HospitalArea.instance.colonized && HospitalArea.instance.level < 3) {
				e = new Event("rm.hospital_upgrade_tip");
                e.options.Add(new Option("rm.thing_about_it"));
                eventosDica.Add(e);
			}
		}
		if (happinessAvg < 60)
		{
			if (!ResidentialArea.instance.scouted)
			{
				e = new Event("rm.residential_happiness_tip");
                e.options.Add(new Option("rm.thanks_tip"));
                eventosDica.Add(e);
			}
			else {
				if (ResidentialArea.instance.colonized)
				{
					e = new Event("rm.play_rest_tip");
                    e.options.Add(new Option("rm.thanks"));
                    eventosDica.Add(e);
				}
				e = new Event("rm.exploring_library_tip");
                e.options.Add(new Option("rm.true"));
                eventosDica.Add(e);
			}
		}
		if (bananens < 10 && GameManager.instance.dia > 20)
		{
			if (!MallArea.instance.colonized)
			{
				e = new Event("rm.harvest_banana_tip");
                e.options.Add(new Option("rm.good_know"));
                eventosDica.Add(e);
			} else {
				e = new Event("rm.harvest_banana_spend_tip");
                e.options.Add(new Option("rm.good_know"));
                eventosDica.Add(e);
			}
		}
		if (peopleCount < 5 && !ResidentialArea.instance.scouted)
		{
			e = new Event("rm.residential_tip");
            e.options.Add(new Option("rm.look_into_it"));
            eventosDica.Add(e);
		}
		if(!FarmArea.instance.colonized && !ResidentialArea.instance.colonized){
			e = new Event("rm.colonizing");
			e.options.Add (new Option ("rm.thanks"));
			eventosDica.Add (e);
		}
		if(!FarmArea.instance.colonized || !ResidentialArea.instance.colonized || !MallArea.instance.colonized || !HospitalArea.instance.colonized){
			e = new Event ("rm.colonizing_perks_tip");
			e.options.Add (new Option ("rm.good_know"));
			eventosDica.Add (e);
		}


		// Tips that apply are collected and one is picked uniformly, so more matching conditions
		// don't raise the chance of a tip.
		if (eventosDica.Count > 0) return eventosDica[Random.Range(0, eventosDica.Count)];
		return null;
	}

	//verifica eventos de controle a serem avisados ao jogador. Se tiver idle, desleais ou abandonos, avisar
	public Event GetEventoControle()
	{
		Event evento = null;
		List<Event> eventosControle = new List<Event>();

		// The first check comes five calls in, then each eligible call has a one in three chance.
		// Finding nothing counts the timer further below zero, so later calls stay eligible.
		if (checkControle <= 0 && Random.Range(0, 3) >= 2)
		{
			if(GetTotalIdle() == peopleCount){
				eventosControle.Add(GetEventoIdles());
			}
			evento = GetEventoAbandono();
			if (evento != null) {
				eventosControle.Add (evento);
				evento = null;
			}
			evento = GetEventoFuga();
			if (evento != null) {
				eventosControle.Add (evento);
				evento = null;
			}
		}
		if(eventosControle.Count > 0){
			int r = Random.Range(0, eventosControle.Count);
			evento = eventosControle[r];
			checkControle = 5;
		}else {
			checkControle--;
		}

		return evento;
	}

	//evento se não tiver nenhum macaco com tarefa
	private Event GetEventoIdles()
	{

		Event e = new Event("rm.everybody_idle");
		e.options.Add(new Option("rm.give_them_tasks", 0, 0, 0, 0, 0, 0, "rm_pnmp"));
		e.options.Add(new Option("rm.not_now"));

		return e;
	}

	//evento se tiver macacos com felicidade baixa
	public Event GetEventoAbandono()
	{
		const int BAIXA = 30;
		//detectar felicidade baixa e selecionar qual(s) personagem(s) irão fugir.
		infelizes = new List<Character> ();


		foreach (Character c in people) {
            // Only happiness strictly below 30 counts.
            if (c.happiness < BAIXA) { //personagens infelizes irão abandonar o grupo
                infelizes.Add(c);
			}
		}

		if (infelizes.Count > 0) {

			Event e;
			if (infelizes.Count > 1) {
				e = new Event ("rm.bad_news_some_abandoned_sad");
			}
			else {
				e = new Event ("rm.bad_news_one_abandoned_sad");
			}
			e.options.Add (new Option ("rm.thats_sad", 0, 0, 0, 0, 0, 0, "rm_abndn"));
			return e;
		}
		return null;
	}

	//evento se tiver macacos com lealdade baixa
	public Event GetEventoFuga() {

		desleal = GetDesleal ();
		List<Tipo> l = new List<Tipo> ();
		if (desleal != null) {
			if (scrap > 0) l.Add (Tipo.Scrap);
			if (food > 0) l.Add (Tipo.Food);
			if (bananens > 0) l.Add (Tipo.Bananas);
			Event e = null;
			// No theft event is made when there's nothing to steal, though the cached disloyal
			// character stays set.
			if (l.Count > 0) {
				switch (l [Random.Range (0, l.Count)]) {
				case Tipo.Scrap:
					e = new Event ("rm.missing_scrap");
					e.options.Add (new Option ("rm.not_good", 0, -1, 0, 0, 0, 0, "rm_fg"));
					if (GetTotalIdle () > 0) {
						e.options.Add (new Option ("rm.search_thief", 0, 0, -1, 0, 0, 0, "rm_bscscrpthf"));
					}
					break;
				case Tipo.Food:
					e = new Event ("rm.missing_food");
					e.options.Add (new Option ("rm.not_good", 0, 0, 0, -1, 0, 0, "rm_fg"));
					if (GetTotalIdle () > 0) {
						e.options.Add (new Option ("rm.search_thief", 0, 0, 0, -1, 0, 0, "rm_bscfdthf"));
					}
					break;
				case Tipo.Bananas:
					e = new Event ("rm.missing_bananas");
					e.options.Add (new Option ("rm.not_good", 0, -1, 0, 0, 0, 0, "rm_fg"));
					if (GetTotalIdle () > 0) {
						e.options.Add (new Option ("rm.search_thief", 0, -1, 0, 0, 0, 0, "rm_bscbnnthf"));
					}
					break;
				default:
					break;
				}
			}
			return e;
		}
		return null;
    }

	//mata um macaco aleatório, avisando o jogador.
	public void MorreMacacoAleatorio()
	{
		MorreMacacoAleatorio (true, true);
	}

	public void MorreMacacoAleatorio(bool mensagem, bool idleOnly)
	{
		int r = Random.Range(0, people.Count);
		bool s = false;
		string name = string.Empty;

		// Scans the whole list once, from a random index and round to its start.
		for (int n = 0; !s && n < people.Count; n++, r++)
		{
			r %= people.Count;
			if(!idleOnly || !people[r].busy){
				name = System.Enum.GetName (typeof(Character.Species), people[r].species);
				// Removing inside the loop is fine because the loop stops at once through s. The
				// name is read before removal so the message can still use it.
				people.Remove (people [r]);
				s = true;
				ChangeHappiness (-2);
			}
		}


		if (s && mensagem)
		{
			Event morreu = new Event("rm.dead_monkey");
			morreu.parametros = new string[]{LocalizationManager.instance.Text(name)};
			morreu.options.Add(new Option("rm.oh", 0, 0, 0, 0, 0, -1));

			morreu.SetDelay (Event.INSTANT_TIME);
			GameManager.instance.AddEvent(morreu);
		}
	}

	//envia o primeiro macaco sem tarefa para procurar o ladrão.
	public Event SearchForTheThief (Tipo tipo)
	{
		Character c = GetFirstIdle();
		if (c == null) {
			return null;
		}

		const int TAXA = 11;

		Event e;
		// Chance of finding the thief is cunning out of 11. Example: cunning 4 wins on rolls 0 to
		// 3, 4 in 11.
		if (UnityEngine.Random.Range(0, TAXA) < c.cunning) {
			e = new Event ("rm.found_thief");
			e.options.Add (new Option ("rm.very_good", 0, (short)(tipo == Tipo.Bananas ? 1 : 0), (short)(tipo == Tipo.Scrap ? 1 : 0), (short)(tipo == Tipo.Food ? 1 : 0), 0, 0));
		} else {
			e = new Event ("rm.didnt_find_thief");
			e.options.Add (new Option ("rm.nothing_we_can_do"));
		}
		e.party.Add (c);
		e.SetDelay (3);
		c.busy = true;
		return e;
	}

	//chamado diariamente no tick. Calcula o consumo de comida do dia e avisa se não foi possível alimentar todos os macacos.
    public Event GetEventoConsumo(){
        // Food eaten is 1.5 per monkey, rounded, plus a random -1, 0 or +1 (Range's int upper
        // bound is exclusive). Example: 5 monkeys give round(7.5) = 8, so 7 to 9.
        consumo = Mathf.RoundToInt(CONSUMO_PESSOA * peopleCount) + Random.Range(-1, 2);

        Event e;
        if(consumo > food + bananens){
            e = new Event ("rm.couldnt_feed_everyone");
            // Shortfall is turned back into a count of unfed monkeys. Example: consumption 9
            // against 4 food and 0 bananas is 5 short, 5 / 1.5 = 3.33, rounds to 3.
            e.parametros = new string[]{Mathf.RoundToInt((consumo - (food + bananens)) / CONSUMO_PESSOA).ToString()};
            e.options.Add (new Option ("rm.im_sorry", 0, 0, 0, 0, 0, -3, "rm_cnsmmrt"));
        }else{
            e = new Event ("rm.consumed_total");
            e.parametros = new string[]{consumo.ToString()};
            e.options.Add (new Option ("ok", 0, 0, 0, 0, 0, 0 , "rm_cnsm"));
        }


        return e;
    }

	//verifica as condições de fim do jogo.
	public Event GetEndGame()
	{

		List<Event> endGames = new List<Event>();

		// A win takes priority over every loss condition. An empty colony then ends the game
		// before the loyalty and happiness checks.
		Event e = RocketBayArea.instance.GetGanhou ();

		if (e != null) {
			return e;
		}

		if (people.Count == 0)
		{
			e = new Event("rm.empty_community");
			e.options.Add(new Option("rm.try_again", 0, 0, 0, 0, 0, 0, "rm_rstrt"));
			return e;
		}
		// Fires only when nobody's loyalty is above 50.
		if (highestLoyalty <= 50)
		{
			e = new Event("rm.tired_of_ruling");
			e.options.Add(new Option("rm.what_start_somewhere_else", 0, 0, 0, 0, 0, 0, "rm_rstrt"));
			endGames.Add(e);
			e = null;
		}
		if (happinessAvg <= 35)
		{
			e = new Event("rm.not_happy_here");
			e.options.Add(new Option("rm.sorry_to_see_go", 0, 0, 0, 0, 0, 0, "rm_rstrt"));
			endGames.Add(e);
			e = null;
		}

		return (endGames.Count > 0 ? endGames[Random.Range(0, endGames.Count)] : null);
	}

	//efetiva a remoção do macaco que abandonou.
	public void Abandono() {
		if (infelizes != null && infelizes.Count != 0) {
			foreach (Character c in infelizes) {
				people.Remove (c);
			}
		}
    }

	//efetiva a remoção do macaco que fugiu.
	public void Fuga() {
		desleal = GetDesleal ();
		// Checks membership because the cached character may already have left by another route,
		// such as death or abandonment.
		if (desleal != null && people.Contains (desleal)) {
			people.Remove (desleal);
		}
		desleal = null;
	}


	//seleciona o primeiro macaco com lealdade abaixo de 50% e que esteja sem tarefa
	private Character GetDesleal() {
		// Caches the pick: once a disloyal character is chosen, the same one is returned until
		// Fuga clears the field, while it is still in the colony, so the theft event and the later
		// desertion refer to the same monkey.
		if (desleal != null && people.Contains (desleal)) return desleal;
		const int BAIXA = 50;
		desleal = null;

		for (int x = 0; desleal == null && x < peopleCount; x++) {
			Character c = people [x];
			if (c.loyalty < BAIXA && !c.busy ) {
				desleal = c;
			}
		}
		return desleal;
	}
}
