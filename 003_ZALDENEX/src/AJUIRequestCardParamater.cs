/*
 * Shows a card's six stats as 'caption:value' labels for a chosen personality and level. SetCard
 * picks base, max or post-transmigration stats, scales the base and max ones through
 * SetParamsOnPersonal using the personality's percentage ratios, writes them with SetParamater,
 * and tints each stat sprite by whether its ratio is above, below or at 100. Init must run first:
 * it fills the label lookup that SetParamater reads, then shows all zeros.
 */
using UnityEngine;

public class AJUIRequestCardParamater : MCView
{
	public virtual void Init()
	{
		InitInternalLabel();
		SetCard( null, 0, 0 );
	}
	
	/// <summary>
	/// Ratios are percentages, and the int cast truncates. For example, HP 333 with ratio_hp 110
	/// gives 333*110*0.01 = 366.3, which is stored as 366. A ratio of 100 leaves the value
	/// unchanged.
	/// </summary>
	public static void SetParamsOnPersonal(ref int Hp, ref int Mp, ref int Atk, ref int Def, ref int Spd, ref int Int, int personalty)
	{
		var tm_data = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardPersonalityList( personalty );
		Hp   = (int)(Hp  * tm_data.ratio_hp  * 0.01);
		Mp   = (int)(Mp  * tm_data.ratio_mp  * 0.01);
		Atk  = (int)(Atk * tm_data.ratio_atk * 0.01);
		Def  = (int)(Def * tm_data.ratio_def * 0.01);
		Spd  = (int)(Spd * tm_data.ratio_spd * 0.01);
		Int  = (int)(Int * tm_data.ratio_int * 0.01);
	}
	
	/// <summary>
	/// Ignores personality and gives both sprites the normal colour.
	/// </summary>
	public static void SetParamsOnPersonalColor(UISprite lvspr, UISprite typespr )
	{
		Color colorNormal = new Color( 0x63 / 255.0f, 0xff / 255.0f, 0xb0 / 255.0f );
		lvspr.color = colorNormal;
		typespr.color = colorNormal;
	}
	
	public static void SetParamsOnPersonalColor(UISprite hpspr, UISprite mpspr, UISprite atkspr, UISprite defspr, UISprite spdspr, UISprite intspr, int personalty)
	{
		// 平常の数値の色
		Color colorNormal = new Color( 0x63 / 255.0f, 0xff / 255.0f, 0xb0 / 255.0f );
		// 上昇時の数値の色
		Color colorUp = new Color( 0x5E / 255.0f, 0xc1 / 255.0f, 0xFF / 255.0f );
		// 降下時の数値の色
		Color colorDown = new Color( 0xFF / 255.0f, 0x5A / 255.0f, 0x44/ 255.0f );
		var tm_data = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardPersonalityList( personalty );
		// A ratio under 100 gets colorDown, over 100 gets colorUp, and exactly 100 gets
		// colorNormal; each stat below follows the same rule.
		hpspr.color  = (tm_data.ratio_hp  < 100) ? colorDown :  (tm_data.ratio_hp  > 100) ? colorUp : colorNormal;
		mpspr.color  = (tm_data.ratio_mp  < 100) ? colorDown :  (tm_data.ratio_mp  > 100) ? colorUp : colorNormal;
		atkspr.color = (tm_data.ratio_atk < 100) ? colorDown :  (tm_data.ratio_atk > 100) ? colorUp : colorNormal;
		defspr.color = (tm_data.ratio_def < 100) ? colorDown :  (tm_data.ratio_def > 100) ? colorUp : colorNormal;
		spdspr.color = (tm_data.ratio_spd < 100) ? colorDown :  (tm_data.ratio_spd > 100) ? colorUp : colorNormal;
		intspr.color = (tm_data.ratio_int < 100) ? colorDown :  (tm_data.ratio_int > 100) ? colorUp : colorNormal;
	}
	
	public virtual void SetCard(AttachmentInfo info, int personalty, int level)
	{
		// A missing or non-card attachment shows zeros and leaves the sprite colours as they were.
		if( info == null ||
		   info.isCard == false ){
			
			SetParamater( 0, 0, 0, 0, 0, 0 );
			
		} else {
			// -1 means unspecified: personality falls back to 0 and level to 1, so the base-stat
			// branch is taken.
			if (personalty == -1)
				personalty = 0;

			if (level == -1)
				level = 1;

			int hp  = 0;
			int mp  = 0;
			int atk = 0;
			int def = 0;
			int spd = 0;
			int INT = 0;
			
			// Level 2 scales the card's maximum stats. Level 3 passes the personality to
			// CardInfo.Simulate, so it skips SetParamsOnPersonal. Any other level scales the base
			// stats.
			if( level == 2 ){
				hp  = info.Card.BaseCard.MaxHP;
				mp  = info.Card.BaseCard.MaxMP;
				atk = info.Card.BaseCard.MaxAtk;
				def = info.Card.BaseCard.MaxDef;
				spd = info.Card.BaseCard.MaxSpd;
				INT = info.Card.BaseCard.MaxInt;
				
				SetParamsOnPersonal( ref hp, ref mp, ref atk, ref def, ref spd, ref INT, personalty );
				
			} else if (level == 3) {
				// 転生後のカードパラメータの場合
				CardInfo simInfo = CardInfo.Simulate(info.Card, CardInfo.GetLevelMaxAfterTransmigration(info.Card.BaseCard.TemplateID),personalty);
				hp = simInfo.HP;
				mp = simInfo.MP;
				atk = simInfo.Atk;
				def = simInfo.Def;
				spd = simInfo.Spd;
				INT = simInfo.Int;

			} else {
				hp  = info.Card.BaseCard.BaseHP;
				mp  = info.Card.BaseCard.BaseMP;
				atk = info.Card.BaseCard.BaseAtk;
				def = info.Card.BaseCard.BaseDef;
				spd = info.Card.BaseCard.BaseSpd;
				INT = info.Card.BaseCard.BaseInt;
				
				SetParamsOnPersonal( ref hp, ref mp, ref atk, ref def, ref spd, ref INT, personalty );
			}
			
			SetParamater( hp, mp, atk, def, spd, INT );
			SetParamsOnPersonalColor( Sprites["Text_HP_S"],
									Sprites["Text_Mp_S"],
									Sprites["Text_Attack_S"],
									Sprites["Text_Defense_S"],
									Sprites["Text_Speed_S"],
									Sprites["Text_Int_S"],
									personalty
			);
		}
	}
	
	protected virtual void SetParamater(int HP, int MP, int ATK, int DEF, int SPD, int INT)
	{
		//UIのローカライズを行う
		UILocalize[] components = transform.GetComponentsInChildren<UILocalize>();
		foreach( UILocalize comp in components )
		{
			comp.Localize();
		}
		
		Labels[ "sub_hp" ].text  += (":" + HP.ToString());
		Labels[ "sub_mp" ].text  += (":" + MP.ToString());
		Labels[ "sub_atk" ].text += (":" + ATK.ToString());
		Labels[ "sub_def" ].text += (":" + DEF.ToString());
		Labels[ "sub_spd" ].text += (":" + SPD.ToString());
		Labels[ "sub_int" ].text += (":" + INT.ToString());
	}
}
