/*
 * Labels one parsed input string (bracketed parse-tree text with part-of-speech tags, as its
 * patterns expect) with its relation to common ground and returns that label. Classify first
 * rewrites question words, auxiliaries, negation and tags into @ and uppercase marker tokens, then
 * looks in the marked text for words about knowing or speaking; a hit gives a metacognitive or
 * metacommunicative label. Otherwise it swaps keyword families for KEYS_ tokens, each recording a
 * numeric code, and decides between question, directive and contribution. It then matches marker
 * patterns to collect a second set of codes. The two code lists are compared to pick one category
 * number, which is mapped to a category name.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Text;

namespace Gui_1
{
	/// <summary>
	/// Holds no state: each Classify call builds its own regexes and buffers, so calls don't affect
	/// each other.
	/// </summary>
	internal class SpeechActClassifier
	{
		public SpeechActClassifier()
		{
		}
		/// <summary>
		/// The returned label comes from relationToCommonGround. It starts as "frozen" and is
		/// overwritten by the meta checks or by the question/directive/contribution step.
		/// </summary>
		public string Classify(string parsedInput)
		{
			// comparisonAttributes collects space-separated codes from structural patterns (e.g.
			// "1 5 "). keywords collects codes from word families (e.g. "5 7 "). The final step
			// compares the two lists.
			StringBuilder comparisonAttributes = new StringBuilder();
			StringBuilder keywords = new StringBuilder();
			StringBuilder nouns = new StringBuilder();
			string speechAct = "";
			string relationToCommonGround = "";
			string targetNoun = "";

			//Local variables
			StringBuilder TEMP = new StringBuilder();
			
			// Each rewrite builds a new string from the previous one, so order matters. Wh words
			// become @WH before the what/how/why steps run, so "However" becomes @WH and only a
			// bare "how" becomes @HOW.
			TEMP.Append(parsedInput);
			Regex wh = new Regex("\\b([Ww]here|[Ww]hen|[Ww]hether|[Ww]hoever|[Ww]homever|[Ww]hichever|[Ww]herever|[Ww]henever|[Ww]hatever|[Hh]owever|[Ww]ho|[Ww]hom|[Ww]hose|[Ww]hich)\\b");
			TEMP = new StringBuilder(wh.Replace(TEMP.ToString(), "@WH"));
			
			// The lookahead accepts "n't" as well as a word boundary after a modal, so "won't"
			// becomes "@MODALn't", and the negation step then turns it into "@MODALNEG".
			Regex modals = new Regex("\\b([Cc]an|[Mm]ay|[Ss]hall|[Ww]ill|'ll|[Cc]ould|[Mm]ight|[Ww]ould|[Mm]ust|[Ww]o|[Ww]ould)(?=n't|\\b)");
			TEMP = new StringBuilder(modals.Replace(TEMP.ToString(),"@MODAL"));
			
			Regex doHave = new Regex("\\b([Dd]o|[Dd]oes|[Dd]id|[Dd]oing|[Dd]one|[Hh]ave|[Hh]as|[Hh]ad|[Hh]aving|'ve|'d)(?=n't|\\b)");
			TEMP = new StringBuilder(doHave.Replace(TEMP.ToString(),"@DOHAVE"));
			
			Regex be = new Regex("\\b([Aa]m|[Ii]s|[Aa]re|[Ww]as|[Ww]ere|[Bb]eing|[Bb]een|'m|'re|'s)(?=n't|\\b)");
			TEMP = new StringBuilder(be.Replace(TEMP.ToString(),"@BE"));
			
			// Any form of "happen" expands to three tokens. HAPPENS later feeds the
			// causal-consequence family (code 11) and HAPPEN_E the expectational family (code 15).
			Regex happens = new Regex("happens?(?:ed)?");
			TEMP = new StringBuilder(happens.Replace(TEMP.ToString(),"HAPPENS HAPPENED HAPPEN_E"));
			
			Regex neg = new Regex("(never|not|nor|neither|n't)");
			TEMP = new StringBuilder(neg.Replace(TEMP.ToString(),"NEG"));
			
			Regex should = new Regex("\\b[Ss]hould(?=n't|\\b)");
			TEMP = new StringBuilder(should.Replace(TEMP.ToString(),"@SHOULD"));
			
			Regex what = new Regex("\\b[Ww]hat\\b");
			TEMP = new StringBuilder(what.Replace(TEMP.ToString(),"@WHAT"));
			
			Regex how = new Regex("\\b[Hh]ow\\b");
			TEMP = new StringBuilder(how.Replace(TEMP.ToString(),"@HOW"));
			
			Regex why = new Regex("\\b[Ww]hy\\b");
			TEMP = new StringBuilder(why.Replace(TEMP.ToString(),"@WHY"));
		  
			// A tag needs a trailing space here, and longer alternatives come first, so "RBR " is
			// consumed whole. "JJR" is left alone, since its JJ isn't followed by a space, so the
			// comparison family can still find it.
			Regex sub = new Regex("(RBR|RBS|RB|JJ) ");
			TEMP = new StringBuilder(sub.Replace(TEMP.ToString(), "ADJADV "));
			
			Regex np= new Regex("(NNPS|NNP|NNS|NNX|NPX|NN) ");
			TEMP = new StringBuilder(np.Replace(TEMP.ToString(), "NOUN "));
		  
		  //End of local variables.
			
			bool flag = true;
			
			// Default label, replaced below by the meta checks or by the
			// question/directive/contribution decision.
			relationToCommonGround = "frozen";
			
			// The meta checks run on a separate copy, so their # markers never reach TEMP.
			StringBuilder metaCombined = new StringBuilder(TEMP.ToString());
			Regex metaCognitive = new Regex("(believed?|comprehend(?:ed)?|confus(?:ed)?|explain(?:ed)?|follow(?:ed)?|guess(?:ed)?|imagined?|interpret(?:ed)?|known?|knew|messed|recogniz(?:ed)?|seen?|saw|suppos(?:ed)?|sure|idea|lost|confused|help|think|thought|understand|understood)");
			if(metaCognitive.IsMatch(metaCombined.ToString()))
			{
				flag = false;
				relationToCommonGround = "metacognitive";
			}
			// This is checked after the metacognitive pattern, so when both match, the label ends
			// as metacommunicative.
			Regex metaCommunicative = new Regex("(add|added|[Aa]nswer|answered|[Cc]larify|clarified|miss|missed|modify|modified|note|noted|[Rr]epeat|repeated|[Rr]estate|restated|[Ss]ay|said|saying|speak|spoken|ask|wait|pardon|excuse|speaking|specify|specified|[Tt]ell|told|telling)");
			if(metaCommunicative.IsMatch(metaCombined.ToString()))
			{
				flag = false;
				relationToCommonGround = "metacommunicative";
			}
			metaCombined = new StringBuilder(metaCognitive.Replace(metaCombined.ToString(),"#METACOGNITIVE"));
			metaCombined = new StringBuilder(metaCommunicative.Replace(metaCombined.ToString(),"#METACOMMUNICATIVE"));
			
			Regex unambiguousQuestions = new Regex("@(WH|WHAT|WHY|HOW|SHOULD)");
			// Only raw inputs under 30 characters with no @WH, @WHAT, @WHY, @HOW or @SHOULD marker
			// get the pointing checks, which add codes 17 and 18. Both checks need a # marker,
			// which exists only after a meta match, so the label is already set when they run.
			if(!unambiguousQuestions.IsMatch(metaCombined.ToString()) && parsedInput.Length < 30)
			{
				Regex pointing = new Regex("([Ii]|[Yy]ou)[^#]*#(METACOGNITIVE|METACOMMUNICATIVE)");
				if(pointing.IsMatch(metaCombined.ToString()))
				{
					flag = false;
					comparisonAttributes.Append("17");
				}
				Regex metaCom2 = new Regex("^[^]*?(VP|VB|INTJ|WP)[^#]*#METACOMMUNICATIVE.*?(me|you|us)?");
				if(metaCom2.IsMatch(metaCombined.ToString()))
				{
					flag = false;
					comparisonAttributes.Append("18");
				}
			}
			
			// Besides an auxiliary or WHAT followed by I/you and a metacommunicative word, this
			// also matches @WHAT followed only by non-word characters up to the end. A bare
			// "What?" is therefore labelled metacommunicative and skips the keyword stage.
			Regex meta = new Regex("^[^@]*?@((MODAL|DOHAVE|BE|WHAT).*?([Ii]|[Yy]ou)[^#]*#METACOMMUNICATIVE|WHAT\\W*$)");
			if(meta.IsMatch(metaCombined.ToString()))
			{
				flag = false;
				comparisonAttributes.Append("19");
				relationToCommonGround = "metacommunicative";
			}
			
			// Keyword stage. Each family appends its code once if it matches anywhere, then
			// replaces its matches with a KEYS_ token, so a word consumed by an earlier family is
			// hidden from later ones. "or" is matched inside words too, so "form" loses its "or"
			// here before the instrumental family runs.
			if(flag == true)
			{
				/////////////////// DIFFERENCES
				Regex diffOr = new Regex("or");
				if(diffOr.IsMatch(TEMP.ToString()))
				{
					keywords.Append("3 ");
				}
				TEMP = new StringBuilder(diffOr.Replace(TEMP.ToString(),"KEYS_DISJUNCTION"));

				Regex keysDef1 = new Regex("(definition|meaning|means|[Dd]efine)");
				if(keysDef1.IsMatch(TEMP.ToString()))
				{
					keywords.Append("5 ");
				}
				TEMP = new StringBuilder(keysDef1.Replace(TEMP.ToString(),"KEYS_DEFINITION"));

				Regex keysEx = new Regex("(example|type|kind|claim|evidence|illustration|instance|support|evidence|prototype|standard|exemplar|picture|case|demonstration|show|demonstrate|exemplify|illustrate|qualify|typical|model|standard|exemplar)");
				if(keysEx.IsMatch(TEMP.ToString()))
				{
					keywords.Append("6 ");
				}
				TEMP = new StringBuilder(keysEx.Replace(TEMP.ToString(),"KEYS_EXAMPLE"));

				Regex keysQ = new Regex("(amount|number|sum|distance|measurement|length|width|size|height|average|total|approximation)");
				if(keysQ.IsMatch(TEMP.ToString()))
				{
					keywords.Append("9 ");
				}
				TEMP = new StringBuilder(keysQ.Replace(TEMP.ToString(),"KEYS_QUANTIFICATION"));
				
				Regex keysFeat = new Regex("(characteristics|color|parts|features|sound|properties|attributes|shape|smell|taste|look|feel|sound|dimension|[Ss]pecify|[Ll]ist|[Dd]escribe|[Cc]haracterize)");
				if(keysFeat.IsMatch(TEMP.ToString()))
				{
					keywords.Append("8 ");
				}
				TEMP = new StringBuilder(keysFeat.Replace(TEMP.ToString(),"KEYS_FEATURESPEC"));
				//////////////////// SIMILARITES
				Regex keysEn = new Regex("(tools|useful|helpful|indicated|help|need(?:ed)?|required?|help|allows?|necessary|in.*?order.*?to)");
				if(keysEn.IsMatch(TEMP.ToString()))
				{
					keywords.Append("13 ");
				}
				TEMP = new StringBuilder(keysEn.Replace(TEMP.ToString(),"KEYS_ENABLEMENT"));
				
				Regex keysCC = new Regex("(outcomes?|results?|consequences?|effects?|conclusion|HAPPENS)");
				if(keysCC.IsMatch(TEMP.ToString()))
				{
					keywords.Append("11 ");
				}
				TEMP = new StringBuilder(keysCC.Replace(TEMP.ToString(),"KEYS_CAUSALCONS"));
				
				Regex keysComp = new Regex("(differences?|similarity?(?:ies)?|distinguish|separate|vary|discriminate|contrast|differ|same|different|similar|like|differ|less|related|compare|JJR|tell.*?from|between*.?)");
				if(keysComp.IsMatch(TEMP.ToString()))
				{
					keywords.Append("2 ");
				}
				TEMP = new StringBuilder(keysComp.Replace(TEMP.ToString(),"KEYS_COMPARISON"));

				Regex keysInst = new Regex("(plan|scheme|design|proposal|suggestion|arrangement|outline|program|method|way|manner|form|mode|procedure|route|steps|process|used?)");
				if(keysInst.IsMatch(TEMP.ToString()))
				{
					keywords.Append("14 ");
				}
				TEMP = new StringBuilder(keysInst.Replace(TEMP.ToString(),"KEYS_INSTRUMENTAL"));

				Regex keysCausal = new Regex("(reason|causes?d?|allows?(?:ed)?|led|leads|stems?(:?ed)?|occurs?(:?ed)?|transpires?(:?ed)?|made|because|unless)");
				if(keysCausal.IsMatch(TEMP.ToString()))
				{
					keywords.Append("10 ");
				}
				TEMP = new StringBuilder(keysCausal.Replace(TEMP.ToString(),"KEYS_CAUSALANTE"));

				Regex keysGoals = new Regex("(motivation|motives?|reasons?|grounds|principles?|intentions?|consideration|attraction|temptation|charm|pull|incentive|stimulus|aim|ends?|destination|goals?|target|fascination|induces?d?|possess(:?ed)?(:?es)?|move[sd]|inspires?d?|prompts|purposes?|seeks?|plans?|contemplate|desire|pursue|aims?|aspire|stimulates?d?|thinking/[A-Z]+ of|rouses|incites?d?|provokes?d?|instigates?d?|encourages?d?|tempts?(:?ed)?|fascinates?d?|lures?d?)");
				if(keysGoals.IsMatch(TEMP.ToString()))
				{
					keywords.Append("12 ");
				}
				TEMP = new StringBuilder(keysGoals.Replace(TEMP.ToString(),"KEYS_GOALORIENTATION"));
				
				// SHOULD also hits the @SHOULD marker and turns it into @KEYS_JUDGEMENTAL. That is
				// why the question tests below list KEYS_JUDGEMENTAL beside the other @ markers.
				Regex keysJudge = new Regex("(SHOULD|thoughts?|judgments?|decisions?|findings?|opinions?|assessments?|beliefs?|views?|impressions?|conceptions?|conclusions?|decide|decisions?|findings?|find|conceive|realizations?|realize|rate|understanding?|recommend|impressions?|recognize|think|consider|believe|advise|conclude|indicate)");
				if(keysJudge.IsMatch(TEMP.ToString()))
				{
					keywords.Append("16 ");
				}
				TEMP = new StringBuilder(keysJudge.Replace(TEMP.ToString(),"KEYS_JUDGEMENTAL"));
				
				Regex keysInt = new Regex("(meaning|significance|sense|essence|spirit|suggestions?|interpretations?|explanations?|diagnosis|solution|answer|rendition|translation|commentary|inference|deduction|imply|[Ll]ink|[Cc]omment|[Mm]ean|[Ee]xplain(?:ed)?|[Ii]nterpret|[Gg]uess|signify|denote|[Ee]xpress|convey|[Ii]ndicate|declare|involve|affirm|[Ss]tate|construed?|translate|infer(?:red)?|render|[Ss]olve|disentangled?|unravel(?:ed)?|[Cc]haracterized?|[Cc]larify?(?:ied)?|[Ee]xplain(?:ed)?)");
				if(keysInt.IsMatch(TEMP.ToString()))
				{
					keywords.Append("7 ");
				}
				TEMP = new StringBuilder(keysInt.Replace(TEMP.ToString(),"KEYS_INTERPRETATION"));

				Regex keysExpt = new Regex("HAPPEN_E");
				if(keysExpt.IsMatch(TEMP.ToString()))
				{
					keywords.Append("15 ");
				}
				TEMP = new StringBuilder(keysExpt.Replace(TEMP.ToString(),"KEYS_EXPECTATIONAL"));
				
				// Each match is "NOUN", an optional space and a word made of one letter followed
				// by lowercase letters. Matches are joined with no separator.
				Regex keysResct = new Regex("NOUN [ ]?([A-Za-z][a-z]+)");
				foreach(Match m in keysResct.Matches(TEMP.ToString()))
			  {
			    nouns.Append(m.Value);
			  }
				targetNoun = nouns.ToString();
				// The text is a question when its first @ token is one of the listed markers, or
				// when a "?" appears anywhere. Otherwise a parse that starts with "(S (VP", a
				// sentence opening with a verb phrase, is a directive, and anything else is a
				// contribution.
				Regex dir = new Regex("(^[^@]*?@(WHAT|HOW|WHY|WH|MODAL|DOHAVE|BE|SHOULD|KEYS_JUDGEMENTAL).*$|\\?)");
				
				if(!dir.IsMatch(TEMP.ToString()))
				{
					Regex dir2 = new Regex("^\\(S \\(VP");
					if(dir2.IsMatch(TEMP.ToString()))
					{
						relationToCommonGround = "directive";
					}
					else
					{
						relationToCommonGround = "contribution";
					}
					
				}
				else
				{
					relationToCommonGround = "question";
				}

				StringBuilder TEMP1 = new StringBuilder();
				// When no question marker leads, one is prefixed so the category patterns below
				// can still apply, since most of them start with ^[^@]*?@. With no marker anywhere
				// the prefix is "@DOHAVE ", which then yields code 1 at the next test; e.g. a
				// plain statement gets code 1.
				Regex dnm = new Regex("^[^@]*?@(WHAT|HOW|WHY|WH|MODAL|DOHAVE|BE|SHOULD|KEYS_JUDGEMENTAL).*$");
				if(!dnm.IsMatch(TEMP.ToString()))
				{
					Regex wh1 = new Regex("(@WHAT|@HOW|@WHY|@WH)");
					Regex modal1 = new Regex("^[^@]*?(@MODAL|@DOHAVE|@BE)");
					if(wh1.IsMatch(TEMP.ToString()))
					{
						TEMP1.Append(wh1.Match(TEMP.ToString())+" ");
						TEMP1.Append(TEMP.ToString());
					}
					else if(modal1.IsMatch(TEMP.ToString()))
					{
						TEMP1.Append(modal1.Match(TEMP.ToString())+" ");
						TEMP1.Append(TEMP.ToString());
					}
					else
					{
						TEMP1.Append("@DOHAVE ");
						TEMP1.Append(TEMP.ToString());
					}
					TEMP = TEMP1;
				}
				
				// From here each pattern only tests TEMP2 and appends a code. The append order
				// fixes the list order, which decides ties below.
				String TEMP2 = TEMP.ToString();
				Regex modalq = new Regex("^[^@]*?@(MODAL|DOHAVE|BE)");
				if(modalq.IsMatch(TEMP2))
				{
					comparisonAttributes.Append("1 ");
				}

				Regex def = new Regex("(^[^@]*?@WHAT[^@]*?@(MODAL|DOHAVE|BE)? (.*?KEYS_DEFINITION|\\(NPL (\\(DT an? )?\\(NOUN)|^[^@]*?(@MODAL|@DOHAVE).*?(me|you).*?KEYS_DEFINITION|@WHAT.*?NOUN.*?BE)");
				if(def.IsMatch(TEMP2))
				{
					comparisonAttributes.Append("5 ");
				}

				Regex diff = new Regex("^[^@]*?@(MODAL|SHOULD|DOHAVE|BE).*?KEYS_DISJUNCTION");
				if(diff.IsMatch(TEMP2))
				{
					comparisonAttributes.Append("3 ");
				}

				Regex exam = new Regex("^[^@]*?@(WHAT|(MODAL|SHOULD|DOHAVE|BE)).*?KEYS_EXAMPLE");
				if(exam.IsMatch(TEMP2))
				{
					comparisonAttributes.Append("6 ");
				}

				// @HOW followed later by ADJADV covers questions such as "how tall", where the JJ
				// tag was rewritten to ADJADV.
				Regex quant = new Regex("^[^@]*?@(WHAT.*?KEYS_QUANTIFICATION|HOW.*?ADJADV|MODAL.*?you.*?KEYS_QUANTIFICATION)");
				if(quant.IsMatch(TEMP2))
				{
					comparisonAttributes.Append("9 ");
				}
				
				Regex featSpec = new Regex("(^[^@]*?@WHAT.*?KEYS_FEATURESPEC|KEYS_FEATURESPEC)");
				if(featSpec.IsMatch(TEMP2))
				{
					comparisonAttributes.Append("8 ");
				}
				Regex whatQuest = new Regex("^[^@]*?@(WHAT|WH)");
				if(whatQuest.IsMatch(TEMP2))
				{
					comparisonAttributes.Append("4 ");
				}
				
				Regex enablement = new Regex("^[^@]*?@(WHAT|WH|HOW|WHY).*?KEYS_ENABLEMENT");
				if(enablement.IsMatch(TEMP2))
				{
					comparisonAttributes.Append("13 ");
				}
				Regex judgement = new Regex("((you|your).*?KEYS_JUDGEMENTAL|(SHOULD|KEYS_JUDGEMENTAL).*?(PRP|NOUN))");
				if(judgement.IsMatch(TEMP2))
				{
					comparisonAttributes.Append("16 ");
				}				
				// @WHY followed later by NEG covers questions such as "why didn't", where "didn't"
				// became "@DOHAVENEG".
				Regex express = new Regex("(^[^@]*?@WHY.*?NEG|MODAL.*?KEYS_CAUSALCONS.*?KEYS_CAUSALANTE)");
				if(express.IsMatch(TEMP2))
				{
					comparisonAttributes.Append("15 ");
				}

				Regex csc = new Regex("^[^@]*?@(WHAT|DO).*?KEYS_CAUSALCONS");
				if(csc.IsMatch(TEMP2))
				{
					comparisonAttributes.Append("11 ");
				}

				Regex comparison = new Regex("^[^@]*?@(WHAT|WH|HOW|MODAL.*?you).*?KEYS_COMPARISON");
				if(comparison.IsMatch(TEMP2))
				{
					comparisonAttributes.Append("2 ");
				}

				Regex inst = new Regex("^[^@]*?@(HOW.*?(MODAL|SHOULD|DOHAVE).*?(NOUN|PRP)|(WHAT|HOW|WHY|WH).*?KEYS_INSTRUMENTAL|MODAL.*?you.*?KEYS_INSTRUMENTAL)");
				if(inst.IsMatch(TEMP2))
				{
					comparisonAttributes.Append("14 ");
				}

				Regex cpt = new Regex("^[^@]*?@(WHY.*?(DOHAVE|MODAL|BE).*?(you|PRP|KEYS_GOALORIENTATION)|(WHAT|WH).*?(KEYS_GOALORIENTATION|MODAL))");
				if(cpt.IsMatch(TEMP2))
				{
					comparisonAttributes.Append("12 ");
				}
				
				Regex causal = new Regex("^[^@]*?@((WHY|HOW).*?(DOHAVE|BE|MODAL|SHOULD).*?(VBD?N?G?|KEYS_CAUSALANTE)|(WHAT|HOW|WHY|WH).*?KEYS_CAUSALANTE)");
				if(causal.IsMatch(TEMP2))
				{
					comparisonAttributes.Append("10 ");
				}
				
				Regex inter = new Regex("KEYS_INTERPRETATION");
				if(inter.IsMatch(TEMP2))
				{
					comparisonAttributes.Append("7 ");
				}

			}

			///////////////////////////////////////////////////////
			int categoryCount = 0;
			//These are the local comparison attributes, alias comparison-analysis categories
			string allModalities = comparisonAttributes.ToString().Trim();
			// Splitting an empty string gives one empty entry, so categoryCount and keyCount are
			// at least 1 here.
			string[] modalities = allModalities.Split(' ');
			categoryCount = modalities.Length;
			ArrayList allModalitiesList = new ArrayList();
			for(int j=0;j<categoryCount; j++)
				allModalitiesList.Add(modalities[j]);

			int keyCount = 0;
			//These are the global classification attributes
			string allKeywords = keywords.ToString().Trim();
			string[] allKeys = allKeywords.Split(' ');
			keyCount = allKeys.Length;
			ArrayList allKeywordsList = new ArrayList();
			
			for(int j=0;j<keyCount;j++)
				allKeywordsList.Add(allKeys[j]);

			//The default classification category is "20"
			//attribute 1-20 are the local comparison attributes
			if(categoryCount >= 2)
			{
				// With two or more codes, the generic codes 1 and 4 are dropped, first occurrence
				// only. E.g. "1 4 2" leaves ["2"], while "1 4" leaves nothing, and then the first
				// keyword code is used.
				allModalitiesList.Remove("1");
				allModalitiesList.Remove("4");
				categoryCount = allModalitiesList.Count;
			}
			if((categoryCount == 0) && (keyCount != 0))
			{
				//Default is first keyword if no modality is found
				targetNoun = (string)allKeywordsList[0];
			}
			else if((categoryCount >= 1) && (keyCount != 0))
			{
				// Each pattern code that also appears among the keyword codes overwrites
				// targetNoun, so the last shared code in list order wins: pattern codes "5 6" with
				// keywords "6 5" give "6". When none is shared, the first pattern code is taken.
				bool notFound = true;
				for(int j=0;j<categoryCount;j++)
				{
					//This is the classification algorithm
					if(allKeywordsList.Contains(allModalitiesList[j]))
					{
						targetNoun = (string)allModalitiesList[j];
						notFound = false;
					}
				}
				if(notFound)
				{
					targetNoun = (string)allModalitiesList[0];
				}
			}
			else if(categoryCount >= 1)
			{
				//This is the default
				targetNoun = (string)allModalitiesList[0];    
			}
			else
				targetNoun = "20";

			// When nothing matched, both lists are [""], and the empty entry counts as shared.
			// targetNoun becomes "", and this line turns it into 4 (CONCEPT_COMPLETION).
			if(targetNoun.Equals(""))
				targetNoun="4";
			// From here targetNoun holds a numeric code rather than nouns. Codes outside 1–16
			// leave classification empty.
			int category = int.Parse(targetNoun);	
			string classification = "";
			switch(category)
			{
				case 1: classification = "VERIFICATION";
					break;
				case 2: classification = "COMPARISON";
					break;
				case 3: classification = "DISJUNCTION";
					break;
				case 4: classification = "CONCEPT_COMPLETION";
					break;
				case 5: classification = "DEFINTION";
					break;
				case 6: classification = "EXAMPLE";
					break;
				case 7: classification = "INTERPRETATION";
					break;
				case 8: classification = "FEATURE_SPECIFICATION";
					break;
				case 9: classification = "QUANTIFICATION";
					break;
				case 10: classification = "CAUSAL_ANTECEDENT";
					break;
				case 11: classification = "CAUSAL_CONSEQUENT";
					break;
				case 12: classification = "GOAL_ORIENTATION";
					break;
				case 13: classification = "ENABLEMENT";
					break;
				case 14: classification = "INSTRUMENTAL";
					break;
				case 15: classification = "EXPECTATIONAL";
					break;
				case 16: classification = "JUDGMENTAL";
					break;
			}
			// Only the relation label is returned; the category name computed above is not part of
			// the result.
			speechAct = relationToCommonGround;
			return speechAct;
		}
	}
}
