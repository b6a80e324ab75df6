/*
 * Lets quest files hold completion goals of many kinds behind one base type. Loading reads a
 * Quest_Complete_Type, passes it to Create for a fresh, empty goal object, and calls Load on that
 * object to read the payload. Saving calls Save for the payload after the type id. Value offers
 * one boxed value for generic editing, and GetCompleteString turns the goal into a line of text
 * for display.
 */
namespace QuestEditor.LogicScripts.CalvatiaWorld
{
    /// <summary>
    /// Base for one completion goal of a quest; each subclass reads and writes its own payload
    /// after the type id written ahead of it, and describes itself for the quest window.
    /// </summary>
    public abstract class IQuestComplete
    {
        protected IQuestComplete()
        {
        }

        /// <summary>
        /// Each subclass returns a constant that must match the case in Create that builds it, or a
        /// saved goal would come back as another class.
        /// </summary>
        public abstract Quest_Complete_Type CompleteType { get; }

        public abstract void Load(XQFileStream xFs);

        public abstract void Save(XQFileStream xFs);

        /// <summary>
        /// The goal's one value; a goal made of several values has none.
        /// </summary>
        public virtual object Value
        {
            // The default getter gives null and the setter drops what it is given, so editing a
            // multi-value goal through Value changes nothing.
            get { return null; }
            set { }
        }

        /// <summary>
        /// Takes the quest so the text can depend on it; the friend count and dance group goals
        /// ignore it.
        /// </summary>
        public abstract string GetCompleteString(QuestItem quest);

        /// <summary>
        /// Factory keyed by the type id read from file; an id with no class throws, which aborts
        /// the load of the quest file.
        /// </summary>
        public static IQuestComplete Create(Quest_Complete_Type type)
        {
            // Returns a new object with default fields; its values come only from Load or from
            // setters called afterwards.
            switch (type)
            {
                case Quest_Complete_Type.Quest_Complete_FriendCount:
                    return new QuestCompleteFriendCount();
                case Quest_Complete_Type.Quest_Complete_HasDanceGroup:
                    return new QuestCompleteHasDanceGroup();
                case Quest_Complete_Type.Quest_Complete_UseCloth:
                    return new QuestCompleteUseCloth();
                case Quest_Complete_Type.Quest_Complete_UseItem:
                    return new QuestCompleteUseItem();
                case Quest_Complete_Type.Quest_Complete_ObtainItem:
                    return new QuestCompleteObtainItem();
                case Quest_Complete_Type.Quest_Complete_OpenWeb:
                    return new QuestCompleteOpenWeb();
                case Quest_Complete_Type.Quest_Complete_UseFunction:
                    return new QuestCompleteUseFunction();
                case Quest_Complete_Type.Quest_Complete_UseMusic:
                    return new QuestCompleteMusic();
                case Quest_Complete_Type.Quest_Complete_Item:
                    return new QuestCompleteItem();
                case Quest_Complete_Type.Quest_Complete_OpenComponent:
                    return new QuestCompleteOpenComponent();
                // Quest_Complete_ and Music_Complete_ values share one enum, so this one factory
                // builds both kinds.
                case Quest_Complete_Type.Music_Complete_Scene:
                    return new MusicCompleteScene();
                case Quest_Complete_Type.Music_Complete_Diff:
                    return new MusicCompleteDiff();
                case Quest_Complete_Type.Music_Complete_SceneHuman:
                    return new MusicCompleteSceneHuman();
                case Quest_Complete_Type.Music_Complete_SceneFriend:
                    return new MusicCompleteSceneFriend();
                case Quest_Complete_Type.Music_Complete_HasLover:
                    return new MusicCompleteHasLover();
                case Quest_Complete_Type.Music_Complete_DanceGroup:
                    return new MusicCompleteDanceGroup();
                case Quest_Complete_Type.Music_Complete_Rank:
                    return new MusicCompleteRank();
                case Quest_Complete_Type.Music_Complete_EvalLevel:
                    return new MusicCompleteEvalLevel();
                case Quest_Complete_Type.Music_Complete_Free:
                    return new MusicCompleteFree();
                case Quest_Complete_Type.Music_Complete_Team:
                    return new MusicCompleteTeam();
                case Quest_Complete_Type.Music_Complete_Score:
                    return new MusicCompleteScore();
                case Quest_Complete_Type.Music_Complete_Perfect:
                    return new MusicCompletePerfect();
                case Quest_Complete_Type.Music_Complete_ConPerfect:
                    return new MusicCompleteConPerfect();
                case Quest_Complete_Type.Music_Complete_Combo:
                    return new MusicCompleteCombo();
                case Quest_Complete_Type.Music_Complete_MissMax:
                    return new MusicCompleteMissMax();
                case Quest_Complete_Type.Music_Complete_Model:
                    return new MusicCompleteModel();
            }
            // The message uses the enum's ToString, which gives the name, or the bare number for a
            // value the enum doesn't name, such as one read from a damaged file.
            throw new System.ArgumentException("Invalid complete type " + type.ToString());
        }
    }
}
