// Namespaces that the scripts import with `using` and that hold none of the classes they use.
namespace GameLogicNew.SkillLogic { }
namespace GameLogicNew.SkillLogicNew { }
namespace GameInfoData.RoleData { }
namespace GameInfoData.SkillData { }
namespace GameInfoData.ProjectData { }
namespace ModelLogicNew { }
namespace UI { }
namespace ExtendMethod { }
