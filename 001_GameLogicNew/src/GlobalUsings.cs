global using GameLogicNew;
global using ItemLogic = GameLogicNew.ItemLogic;
global using RoleLogicNew = GameLogicNew.RoleLogicNew;
