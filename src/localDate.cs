/*
 * Creates sample Role records in a single loop and files them into Global's shared collections by
 * loop number, then points CurrentRole at role 21 and fills its challenge lists with ids of roles
 * created after it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Seeds sample player profiles into Global on Start: ids 01–10 go to TenRoles, 11–20 and 22–30 to
/// returnRoles keyed by ranking, and 21 becomes CurrentRole.
/// </summary>
public class localDate : MonoBehaviour
{

  void Start ()
  {
    localDatesTenRoles();
  }
	
  void Update ()
  {

  }
	
  private void localDatesTenRoles() {

    // Score and money are assigned, then decremented, so role i gets 200000 - 2000*(i-1) and 4000
    // - 100*(i-1); role 21 ends with 160000 and 2000.
    int score = 200000;
    int money = 4000;
    for(int i=1;i<=31;i++){
      
      Role role = new Role();
      string _id = string.Format("{0}",i);
      // Pads single digits to two characters: 1 becomes "01", while 10 stays "10".
      if(i<=9){
        _id = "0"+ _id;
      }
      role._id = _id;
      //编号
      role.name = _id + "-RoleName"; 
      //角色名
      role.owner = _id+"-owner";
      //玩家标识
      role.cards = _id+"-cards";
      //卡牌
      role.Score = score; 
      //积分
      score = score - 2000;
      role.money = money; 
      //金币
      money = money - 100;
      role.serverId = "1";

      //角色配件
      role.Entitys = new Dictionary<string, string>();
      //角色排名
      role.rankings = i;
      //角色最高金币
      role.maxGold = "0";
      //角色最高距离
      role.maxMeter = "0";
      //角色最高积分
      role.maxScore = "0";
      //角色最高运动
      role.maxAction = "0";
      //挑战他人次数
      role.challengeTime = 5;
      //可被挑战列表
      role.ChallengeList = new Dictionary<string,string>();
      //等待接受列表
      role.WaitForAcceptChallenge = new Dictionary<string,string>();
      //挑战列表
      role.AcceptedChallengeList = new Dictionary<string,string>();
      //挑战完成列表
      role.CompleteChallengeList = new Dictionary<string, ChallengeOp>(); 
      //成就
      role.achievements = new Dictionary<string, string>();


      if(i<=10){
        Global.TenRoles.Add(role._id, role);
      }
      if(i>10 && i<=20){
        Global.returnRoles.Add(role.rankings, role);
      }
      // CurrentRole must be set at i = 21 before the later branches run, since they add to its
      // lists; the ascending loop order guarantees this.
      if(i==21){
        Global.CurrentRole = role;
      }
      if(i>21 && i<31){
        Global.returnRoles.Add(role.rankings, role);

        if(i>=22 && i<=24){
          // Each key is the list's count before adding, so roles 22, 23 and 24 get keys "0", "1"
          // and "2".
          Global.CurrentRole.ChallengeList.Add(Global.CurrentRole.ChallengeList.Count.ToString(),role._id);
        }
        if(i>=25 && i<=27){
          Global.CurrentRole.WaitForAcceptChallenge.Add(Global.CurrentRole.WaitForAcceptChallenge.Count.ToString(),role._id);
        }
        if(i>=28 && i<=29){
          Dictionary<int,int> pair = new Dictionary<int, int>();
          pair.Add((200+i),(300+i));
          pair.Add((300+i),(400+i));
          pair.Add((400+i),(500+i));
        }
        if(i>=30 && i<=31){
          Global.CurrentRole.AcceptedChallengeList.Add(Global.CurrentRole.AcceptedChallengeList.Count.ToString(),role._id);
        }
      }
    }//for (int i=1;i<=31;i++)
    if(Global.CurrentRole!=null){
    }
  }//localDatesTenRoles
}//class
