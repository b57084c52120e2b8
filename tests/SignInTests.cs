using System.Collections.Generic;
using UnityEngine;
using Xunit;

// J1 sign-in loader, J27 ad banner, and the server-call rules they rest on.
public class SignInTests
{
    public SignInTests()
    {
        Scene.Reset();
        Scene.StartServer();
    }

    static T Call<T>(System.Action<System.Action<T>> call) where T : class
    {
        T reply = null;
        bool called = false;
        call(r => { reply = r; called = true; });
        Host.Frame();
        Assert.True(called);
        return reply;
    }

    [Fact]
    public void ServerCallsHandTheReplyOrNullWhenTheCallCannotBeDone()
    {
        GlobalMethod server = new GameObject("Main Camera2").AddComponent<GlobalMethod>();
        Global.myUser = Call<User>(c => server.createCountAuto(string.Empty, c));
        Role role = Call<Role>(c => server.createRole("Rule" + Global.myUser.name, c));
        Assert.Equal(Global.myUser.name, role.owner);
        Global.CurrentRole = role;

        Assert.Null(Call<Role>(c => server.createRole(role.name, c)));
        Assert.Null(Call<Role>(c => server.LoadRoleById("nobody", c)));
        Assert.Null(Call<Role>(c => server.Cost("1001", c)));
        Assert.Equal(role.name, Call<Role>(c => server.LoadRoleById(role._id, c)).name);

        Global.ServerSource = "http://127.0.0.1:1/";
        Assert.Null(Call<User>(c => server.createCountAuto(Global.myUser.name, c)));
        Scene.NoErrors();
    }
}
