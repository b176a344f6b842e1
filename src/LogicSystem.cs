/*
 * Groups the game's systems into one Entitas Feature named "Snake". The Feature runs them each
 * frame in the order they are added, so later systems see what earlier ones changed in the same
 * frame.
 */
using Entitas;

public class LogicSystem : Feature
{
    public LogicSystem(Contexts ctx) : base("Snake")
    {
        Add(new CreateMapSystem(ctx));		//1.生成二维点阵地图
        Add(new CreateWallSystem(ctx));		//1.2.生成已经被占领的墙体


        Add(new RenderPlayerSystem(ctx));	//1.3.生成玩家随机出生位置(开始动画？)

        Add(new PlayerMoveSystem(ctx));		//2.更根据输入，玩家在固定方向行走
        Add(new PlayerSignSystem(ctx));		//2.2.行走轨迹生成标记点
        Add(new CaptureSystem(ctx));		//2.3.清理占领区域内废弃的标记点
        Add(new PlayerOccupationSystem1(ctx));		//3.计算包围区域并生成对应占领地图

        Add(new CameraPositionSystem(ctx));		//4.跟随玩家摄像头位置
        Add(new CameraSystem(ctx));				//4.1.处理摄像头，全局唯一
        Add(new CameraDrawSystem(ctx));			//4.2.重新绘制绘制视野区域

        // Added before GasKillSystem, so the kill check reads the map after this frame's gas
        // update.
        Add(new GasActionSystem(ctx));			//5.毒气逻辑系统，实现毒气位移和角色杀戮
        Add(new GasKillSystem(ctx));            //5.1 毒气杀人

        Add(new AISystem(ctx));					//6.AIsystem逻辑
        Add(new AIInHomeSystem(ctx));		//6.3.AIsystem在关键时刻返回上一个固定点


        Add(new AIRankSystem(ctx));				//7.算出排名，获取玩家自己的排名

        Add(new UpdateCameraBoundary(ctx));//摄像机边界的收缩


        Add(new CreatePropTickSystem(ctx));			//8.随机出道具刷新时间的系统
        Add(new CreatePropSystem(ctx));			//9.创建道具


        Add(new PropMoveSystem(ctx));				//道具移动系统
        Add(new ChangePropDircSystem(ctx));
        Add(new PropSelectSystem(ctx));			//10.检测道具是否被吃掉，并添加相应的组件


        Add(new PropShieldSystem(ctx));			//11.道具吃掉后的执行系统（护盾），系统的执行时间多为：x秒
        Add(new PropBiggerSystem(ctx));
        Add(new PropSpeedDownSystem(ctx));			//11.减速开始效果
        Add(new PropSpeedUpSystem(ctx));			//11.道具加速开始效果
        Add(new PropTickSystem(ctx));			    //11.计时器后的执行系统

        Add(new LianShaSystem(ctx));               //连杀系统
        Add(new NoHealthSystem(ctx));              //HP检测系统
        Add(new AIRebuildSystem(ctx));             //AIRebuild系统


        // Both destroy systems are added last, so they run after every other system has executed
        // for the frame.
        Add(new DestroyGameObjectSystem(ctx));  //12.销毁gameObject
        Add(new DestroySystem(ctx));   //12.销毁
    }
}
