using System;
using System.IO;
using System.Net;
using nsoftware.core.j2cs;

namespace nsoftware.core
{
  internal class ipw61c17g : ipw61c17ah
  {
    public void ag()
    {
      g(1);
    }

    public void af()
    {
      g(12);
    }

    public void l(j2cs.JavaString fileName)
    {
      k(fileName);
      g(6);
    }

    public void ab()
    {
      g(4);
    }

    public void ae()
    {
      g(0);
    }

    public void p()
    {
      g(8);
    }

    public void w()
    {
      g(9);
    }

    public void k()
    {
      g(3);
    }

    public void x()
    {
      g(2);
    }

    public void o(j2cs.JavaString directory)
    {
      k(directory);
      g(10);
    }

    public void h(j2cs.JavaString directory)
    {
      k(directory);
      g(11);
    }

    public void i(j2cs.JavaString newName)
    {
      renameTarget = newName;
      g(7);
    }

    public void al()
    {
      g(13);
    }

    public void s()
    {
      g(5);
    }

    /// <summary>
    /// Handles four extra settings by name. Each returns the current value on a query and stores
    /// the given value otherwise. Other names go to the base class.
    /// </summary>
    protected internal override j2cs.JavaString am(ipw61c17ab setting)
    {
      j2cs.JavaString result;
      if (setting.a(j2cs.JavaString.Wrap("PortRange")))
      {
        if (!setting.a())
        {
          q(setting.f());
          result = ipw61c17aq.d;
        }
        else
        {
          result = j2cs.JavaString.Concat(ipw61c17aq.d, r());
        }
      }
      else if (setting.a(j2cs.JavaString.Wrap("ConnectDIFirst")))
      {
        if (setting.a())
        {
          result = j2cs.JavaString.Wrap(j2cs.JavaString.Unwrap(ipw61c17aq.d) + GetConnectDataFirst());
        }
        else
        {
          SetConnectDataFirst(setting.d());
          result = ipw61c17aq.d;
        }
      }
      else if (setting.a(j2cs.JavaString.Wrap("UseRemoteHostAddressForPassive")))
      {
        if (!setting.a())
        {
          useRemoteHostForPassive = setting.d();
          result = ipw61c17aq.d;
        }
        else
        {
          result = j2cs.JavaString.Wrap(j2cs.JavaString.Unwrap(ipw61c17aq.d) + useRemoteHostForPassive);
        }
      }
      else if (setting.a(j2cs.JavaString.Wrap("UseEPSV")))
      {
        if (!setting.a())
        {
          useEpsv = setting.d();
          result = ipw61c17aq.d;
        }
        else
        {
          result = j2cs.JavaString.Wrap(j2cs.JavaString.Unwrap(ipw61c17aq.d) + useEpsv);
        }
      }
      else
      {
        result = base.am(setting);
      }
      return result;
    }
    private bool GetConnectDataFirst()
    {
      bool result = connectDataFirst;
      return result;
    }
    private void SetConnectDataFirst(bool value)
    {
      connectDataFirst = value;
    }
    /// <summary>
    /// Changes to these values are applied to both the open data connection and the control
    /// connection, under the shared lock.
    /// </summary>
    public new void f(int value)
    {
      lock (((ipw61c17aq)this).s)
      {
        if (dataConnection != null)
        {
          dataConnection.ah(value);
        }
        base.ah(value);
      }
    }

    public override void b(int value)
    {
      lock (((ipw61c17aq)this).s)
      {
        base.b(value);
        if (dataConnection != null)
        {
          dataConnection.b(value);
        }
      }
    }

    public override void c(int value)
    {
      lock (((ipw61c17aq)this).s)
      {
        base.c(value);
        if (dataConnection != null)
        {
          dataConnection.c(value);
        }
      }
    }

    private void ResetProperties()
    {
      user = password = account = base.g = remotePath = remoteFile = reservedValue = ipw61c17aq.d;
    }

    public new void d(bool value)
    {
      overwrite = value;
    }

    public new bool z()
    {
      bool result = overwrite;
      return result;
    }

    /// <summary>
    /// Sends a command, or with a null command only reads a reply, then keeps reading until a final
    /// reply. readOnly reads once through an() and returns when nothing has arrived. Otherwise the
    /// command plus line terminator is written first. A 1xx, 2xx or 3xx final reply returns with
    /// the text left in base.f. A 4xx, 5xx or malformed reply throws error 141.
    /// </summary>
    private void SendCommand(j2cs.JavaString command, bool readOnly)
    {
      if (command != null)
      {
        a(0, command);
      }
      if (readOnly)
      {
        an();
        if (base.f == null)
        {
          return;
        }
      }
      else
      {
        a(command, ipw61c17aq.g);
      }
      bool protocolError = false;
      j2cs.JavaString multiLineCode = j2cs.JavaString.Wrap("");
      for (; ; )
      {
        a(1, base.f);
        if (currentOperation == 1)
        {
          a(2, j2cs.JavaString.Concat(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("Ignoring reply \""), base.f), j2cs.JavaString.Wrap("\" due to client abort request.")));
        }
        // A multi-line reply ends on the first line that starts with the same code as its opening
        // line. For example, a reply opened with "211-" runs until a line starting with "211".
        // Once that line is seen, the code is cleared and the line is judged as a single-line
        // reply.
        if (multiLineCode.Length() > 0 && base.f.StartsWith(j2cs.JavaString.Unwrap(multiLineCode)))
        {
          multiLineCode = ipw61c17aq.d;
        }
        if (multiLineCode.Length() == 0)
        {
          // Any line shorter than four characters cannot hold a code plus separator, so it counts
          // as a protocol error.
          if (base.f.Length() < 4)
          {
            protocolError = true;
          }
          else if (base.f.CharAt(3) != '-')
          {
            char replyClass = base.f.CharAt(0);
            if (replyClass == '1' || replyClass == '2' || replyClass == '3')
            {
              return;
            }
            protocolError = true;
          }
          else
          {
            try
            {
              // Only the parse result matters here. A non-numeric code before '-' is a protocol
              // error rather than the start of a multi-line reply.
              Int32.Parse(base.f.Substring(0, 3));
              multiLineCode = j2cs.JavaString.Wrap(base.f.Substring(0, 3));
            }
            catch (FormatException)
            {
              protocolError = true;
            }
          }
        }
        if (protocolError)
        {
          throw new ipw61c17ak(141, j2cs.JavaString.Concat(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("FTP protocol error. "), base.f), j2cs.JavaString.Wrap(".")));
        }
        d();
      }
    }

    public void n(j2cs.JavaString value)
    {
      user = value != null ? value : ipw61c17aq.d;
    }

    public j2cs.JavaString o()
    {
      j2cs.JavaString result = user;
      return result;
    }

    public void p(j2cs.JavaString value)
    {
      password = value != null ? value : ipw61c17aq.d;
    }

    public j2cs.JavaString ah()
    {
      j2cs.JavaString result = password;
      return result;
    }

    public void f(j2cs.JavaString value)
    {
      account = value != null ? value : ipw61c17aq.d;
    }

    public j2cs.JavaString ac()
    {
      j2cs.JavaString result = account;
      return result;
    }

    public void m(j2cs.JavaString value)
    {
      lock (((ipw61c17aq)this).s)
      {
        remotePath = value != null ? value : ipw61c17aq.d;
        if (a2())
        {
          Execute(16);
        }
      }
    }

    public j2cs.JavaString aj()
    {
      int start, end;
      j2cs.JavaString result;
      lock (((ipw61c17aq)this).s)
      {
        if (a2())
        {
          try
          {
            Execute(17);
            // Takes the path between the first pair of double quotes in the PWD reply. Any failure
            // leaves the path empty.
            start = base.f.IndexOf("\"") + 1;
            end = base.f.IndexOf("\"", start);
            remotePath = j2cs.JavaString.Wrap(base.f.Substring(start, end));
          }
          catch (Exception)
          {
            remotePath = j2cs.JavaString.Wrap("");
          }
        }
        result = remotePath;
      }
      return result;
    }

    public void k(j2cs.JavaString value)
    {
      remoteFile = value != null ? value : ipw61c17aq.d;
    }

    public j2cs.JavaString l()
    {
      j2cs.JavaString result = remoteFile;
      return result;
    }

    private j2cs.JavaString FormatModificationTime(j2cs.JavaString timestamp)
    {
      // Expects an MDTM value in the form YYYYMMDDhhmmss. A DateTime built this way has an
      // unspecified kind, which ToLocalTime treats as UTC. Any parse failure in u() yields an
      // empty result.
      DateTime time = new DateTime(Int32.Parse(timestamp.Substring(0, 4)), Int32.Parse(timestamp.Substring(4, 6)), Int32.Parse(timestamp.Substring(6, 8)), Int32.Parse(timestamp.Substring(8, 10)), Int32.Parse(timestamp.Substring(10, 12)), Int32.Parse(timestamp.Substring(12, 14)));
      j2cs.JavaString result = j2cs.JavaString.Wrap(time.ToLocalTime().ToString());
      return result;
    }

    public j2cs.JavaString u()
    {
      j2cs.JavaString result;
      lock (((ipw61c17aq)this).s)
      {
        try
        {
          Execute(19);
          result = FormatModificationTime(j2cs.JavaString.Wrap(base.f.Substring(4)));
        }
        catch (Exception)
        {
          result = ipw61c17aq.d;
        }
      }
      return result;
    }

    public int am()
    {
      int result;
      lock (((ipw61c17aq)this).s)
      {
        try
        {
          Execute(20);
          // The SIZE value after the code is parsed as an int. Any failure, including a size too
          // large for int, gives 0.
          result = Int32.Parse(base.f.Substring(4));
        }
        catch (Exception)
        {
          result = 0;
        }
      }
      return result;
    }

    public virtual void c(bool value)
    {
      passive = value;
    }

    public bool v()
    {
      bool result = passive;
      return result;
    }

    public void h(int mode)
    {
      lock (((ipw61c17aq)this).s)
      {
        // The TYPE command is sent only while connected. The mode is stored either way and applied
        // at the next logon.
        if (a2())
        {
          if (mode == 1)
          {
            Execute(14);
          }
          else if (mode == 2)
          {
            Execute(15);
          }
        }
        ga = mode;
      }
    }

    public int ad()
    {
      int result = ga;
      return result;
    }

    public j2cs.JavaString t()
    {
      j2cs.JavaString result = startByte;
      return result;
    }

    public void j(j2cs.JavaString value)
    {
      // Null or empty becomes "0", which means no REST is sent.
      startByte = value == null || value.Length() == 0 ? j2cs.JavaString.Wrap("0") : value;
    }

    public j2cs.JavaString r()
    {
      j2cs.JavaString result = portRange;
      return result;
    }

    public void q(j2cs.JavaString value)
    {
      portRange = value == null ? ipw61c17aq.d : value;
    }

    private void OpenPassiveDataConnection(j2cs.JavaString command)
    {
      SendCommand(j2cs.JavaString.Wrap(useEpsv ? "EPSV" : "PASV"), false);
      j2cs.JavaString host;
      int port;
      int start = 4;
      int end = base.f.Length() - 1;
      while (!char.IsDigit(base.f.CharAt(start)))
      {
        start++;
        if (start >= base.f.Length())
        {
          break;
        }
      }
      // Walking back from the end trims trailing text such as ")." so the last digit is the end.
      // If no digit is found after the first one, the reply is rejected.
      while (!char.IsDigit(base.f.CharAt(end)))
      {
        end--;
        if (end <= start)
        {
          throw new ipw61c17ak(141, j2cs.JavaString.Wrap("PASV reply does not contain host or port."));
        }
      }
      end++;
      if (useEpsv)
      {
        host = a5();
        try
        {
          port = Int32.Parse(base.f.Substring(start, end));
        }
        catch (FormatException)
        {
          throw new ipw61c17ak(141);
        }
      }
      else
      {
        j2cs.JavaString hostAndPort = j2cs.JavaString.Wrap(base.f.Substring(start, end));
        j2cs.StringTokenizer tokens = new j2cs.StringTokenizer(hostAndPort, j2cs.JavaString.Wrap(","));
        if (tokens.CountTokens() < 6)
        {
          throw new ipw61c17ak(141);
        }
        j2cs.JavaStringBuilder address = new j2cs.JavaStringBuilder();
        for (int i = 0; i < 3; i++)
        {
          address.Append(j2cs.JavaString.Unwrap(tokens.NextToken())).Append(".");
        }
        address.Append(j2cs.JavaString.Unwrap(tokens.NextToken()));
        // With UseRemoteHostAddressForPassive, the address the server advertises is ignored in
        // favor of the control host. The octets are still consumed so that the two port tokens
        // come next.
        host = useRemoteHostForPassive ? a5() : address.ToJavaString();
        try
        {
          port = Int32.Parse(j2cs.JavaString.Unwrap(tokens.NextToken())) * 256 + Int32.Parse(j2cs.JavaString.Unwrap(tokens.NextToken()));
        }
        catch (FormatException)
        {
          throw new ipw61c17ak(141);
        }
      }
      dataConnection = new ipw61c17ap(this, ((ipw61c17aq)this).s);
      ((ipw61c17ag)dataConnection).d = ((ipw61c17ag)this).d;
      dataConnection.ci = ci;
      dataConnection.ag(bf());
      dataConnection.t(ax());
      dataConnection.w(host);
      dataConnection.k(port);
      dataConnection.m(be());
      dataConnection.x(a4());
      dataConnection.i(ba());
      dataConnection.v(aw());
      dataConnection.u(bd());
      dataConnection.c(bb());
      // ConnectDIFirst decides the order. When it is false, REST and the transfer command go out
      // before the data socket connects. When it is true, they go out after the connect. REST is
      // sent only for operations 4 and 5 and only when the start byte is not "0".
      if (!connectDataFirst)
      {
        if (currentOperation == 5 || currentOperation == 4)
        {
          if (!startByte.Equals("0"))
          {
            SendCommand(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("REST "), startByte), false);
            // The REST reply is cleared so the later loop and the finally block read the reply to
            // the transfer command itself.
            base.f = null;
          }
        }
        r(j2cs.JavaString.Concat(command, ipw61c17aq.g));
        a(0, command);
      }
      try
      {
        dataConnection.i(false);
        ((ipw61c17i)dataConnection).a(true, false);
        base.f = null;
        if (connectDataFirst)
        {
          if (currentOperation == 5 || currentOperation == 4)
          {
            if (!startByte.Equals("0"))
            {
              SendCommand(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("REST "), startByte), false);
              base.f = null;
            }
          }
          r(j2cs.JavaString.Concat(command, ipw61c17aq.g));
          a(0, command);
        }
        // Pumps events until the data connection reports d. Meanwhile it polls the control channel
        // so an early error reply is noticed.
        while (a2() && !dataConnection.d)
        {
          bh();
          if (base.f == null)
          {
            SendCommand(null, true);
          }
        }
      }
      finally
      {
        // If no reply to the transfer command has been read yet, this reads it now, even when the
        // connect failed.
        if (base.f == null)
        {
          SendCommand(null, false);
        }
      }
    }

    /// <summary>
    /// Opens an active data connection. It listens on a local port, sends PORT with the local
    /// address octets followed by the two port bytes, and accepts one connection. For port 5001, it
    /// sends ",19,137" after the octets (5001/256 = 19, 5001%256 = 137).
    /// </summary>
    private void OpenActiveDataConnection(j2cs.JavaString command)
    {
      j2cs.ServerSocket listener = null;
      try
      {
        System.Net.IPAddress localAddress = j2cs.InetAddress.GetByName(ax());
        // With no usable PortRange, CountPorts is 0 and NextPort returns 0, so one listen attempt
        // is made with that port. Otherwise each port in the range is tried once in turn, starting
        // after the last port used. Ports that fail to bind are skipped.
        if (CountPorts(portRange) == 0)
        {
          lastPort = NextPort(portRange, lastPort);
          listener = new j2cs.ServerSocket(lastPort, 50, localAddress);
        }
        else
        {
          for (int i = 0; i < CountPorts(portRange); i++)
          {
            if (listener != null)
            {
              break;
            }
            lastPort = NextPort(portRange, lastPort);
            try
            {
              listener = new j2cs.ServerSocket(lastPort, 50, localAddress);
            }
            catch (Exception)
            {
            }
          }
          if (listener == null)
          {
            throw new ipw61c17ak(147, j2cs.JavaString.Wrap("Port Range contains no valid unused ports."));
          }
        }
        listener.SetSoTimeout(100);
        j2cs.StringTokenizer octets = new j2cs.StringTokenizer(j2cs.JavaString.Wrap(localAddress.ToString()), j2cs.JavaString.Wrap("."));
        j2cs.JavaStringBuilder portArgument = new j2cs.JavaStringBuilder();
        while (octets.HasMoreElements())
        {
          portArgument.Append(j2cs.JavaString.Unwrap(j2cs.JavaString.Concat(octets.NextToken(), j2cs.JavaString.Wrap(","))));
        }
        int listenPort = listener.GetLocalPort();
        portArgument.Append((object)(listenPort / 256)).Append(",").Append((object)(listenPort % 256));
        SendCommand(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("PORT "), portArgument.ToJavaString()), false);
        if (currentOperation == 5 || currentOperation == 4)
        {
          if (!startByte.Equals("0"))
          {
            SendCommand(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("REST "), startByte), false);
            base.f = null;
          }
        }
        r(j2cs.JavaString.Concat(command, ipw61c17aq.g));
        a(0, command);
        base.f = null;
        // Accepts until a connection arrives, the session drops, or cg is set. A j2cs.SocketTimeoutException
        // from the accept causes events to be pumped and the control channel to be polled before
        // it tries again.
        while (a2() && cg == null)
        {
          try
          {
            System.Net.Sockets.Socket socket = listener.Accept();
            dataConnection = new ipw61c17ap(this, socket, ((ipw61c17aq)this).s);
            ((ipw61c17ag)dataConnection).d = ((ipw61c17ag)this).d;
            dataConnection.ci = ci;
            dataConnection.ag(bf());
            dataConnection.aq();
            break;
          }
          catch (j2cs.SocketTimeoutException)
          {
            lock (((ipw61c17aq)this).s)
            {
              bh();
              if (base.f == null)
              {
                SendCommand(null, true);
              }
            }
          }
        }
        if (base.f == null)
        {
          SendCommand(null, false);
        }
      }
      catch (ipw61c17x componentError)
      {
        throw componentError;
      }
      catch (Exception otherError)
      {
        throw new ipw61c17ak(700, j2cs.JavaString.Wrap(otherError.Message));
      }
      finally
      {
        // The listener is closed on every path. Only the accepted socket lives on in
        // dataConnection.
        if (listener != null)
        {
          try
          {
            listener.Close();
          }
          catch (IOException)
          {
          }
        }
      }
    }

    private void OpenDataConnection(j2cs.JavaString command)
    {
      if (passive)
      {
        OpenPassiveDataConnection(command);
      }
      else
      {
        OpenActiveDataConnection(command);
      }
    }

    /// <summary>
    /// With overwrite off, an existing local file named in base.g fails with 144 before anything is
    /// sent. An empty remote file name fails with 146.
    /// </summary>
    private void Download()
    {
      if (!overwrite && base.g.Length() > 0 && (new j2cs.FilePath(j2cs.JavaString.Unwrap(base.g))).Exists())
      {
        throw new ipw61c17ak(144);
      }
      if (remoteFile.Length() == 0)
      {
        throw new ipw61c17ak(146);
      }
      OpenDataConnection(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("RETR "), remoteFile));
      dataConnection.g = base.g;
      try
      {
        // A start byte that does not parse as an int is ignored, and the transfer offset keeps its
        // default.
        dataConnection.fr = Int32.Parse(j2cs.JavaString.Unwrap(startByte));
      }
      catch (Exception)
      {
      }
      dataConnection.b(65536);
      dataConnection.j(65536);
      try
      {
        dataConnection.e();
        if (dataConnection.fs != null)
        {
          throw dataConnection.fs;
        }
      }
      finally
      {
        // The reply ending the RETR is read even when the transfer threw.
        SendCommand(null, false);
      }
    }

    private void Upload(int operation)
    {
      j2cs.JavaString command = null;
      // STOU takes no file name, so it is the only upload allowed with an empty remote file.
      if (operation == 13)
      {
        command = j2cs.JavaString.Wrap("STOU");
      }
      else
      {
        if (remoteFile.Length() == 0)
        {
          throw new ipw61c17ak(146);
        }
        if (operation == 5)
        {
          command = j2cs.JavaString.Concat(j2cs.JavaString.Wrap("STOR "), remoteFile);
        }
        else if (operation == 12)
        {
          command = j2cs.JavaString.Concat(j2cs.JavaString.Wrap("APPE "), remoteFile);
        }
      }
      OpenDataConnection(command);
      dataConnection.g = base.g;
      try
      {
        dataConnection.l = Int32.Parse(j2cs.JavaString.Unwrap(startByte));
      }
      catch (Exception)
      {
      }
      q();
      try
      {
        dataConnection.c(65536);
        dataConnection.a(2, ga == 1);
      }
      finally
      {
        CloseDataConnection();
        SendCommand(null, false);
      }
      aa();
    }

    private void CloseDataConnection()
    {
      lock (((ipw61c17aq)this).s)
      {
        if (dataConnection != null)
        {
          try
          {
            ((ipw61c17i)dataConnection).a(false, false);
          }
          catch (ipw61c17x)
          {
          }
        }
      }
    }

    private void ListDirectory(int operation)
    {
      bool wasBinary = ga == 2;
      try
      {
        // Listings are taken in ASCII type (h(1)). The type is switched back to binary afterwards
        // only if it was binary before.
        if (wasBinary)
        {
          h(1);
        }
        switch (operation)
        {
          case 8:
            OpenDataConnection(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("NLST"), remoteFile.Length() > 0 ? j2cs.JavaString.Concat(j2cs.JavaString.Wrap(" "), remoteFile) : ipw61c17aq.d));
            dataConnection.a(2);
            break;
          case 9:
            OpenDataConnection(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("LIST"), remoteFile.Length() > 0 ? j2cs.JavaString.Concat(j2cs.JavaString.Wrap(" "), remoteFile) : ipw61c17aq.d));
            dataConnection.a(3);
            break;
        }
      }
      finally
      {
        // A reply already starting with 4 or 5 was final, so reading again would block. Otherwise
        // the transfer's completion reply is read. The binary type is restored even after a
        // failure.
        if (base.f == null || (!base.f.StartsWith("4") && !base.f.StartsWith("5")))
        {
          SendCommand(null, false);
        }
        if (wasBinary)
        {
          h(2);
        }
      }
    }

    /// <summary>
    /// Connects and reads the greeting only when not already connected. USER, PASS and ACCT are
    /// each sent only when non-empty, in that order. The stored transfer type is then re-sent.
    /// </summary>
    private void Logon()
    {
      if (!a2())
      {
        a(2, j2cs.JavaString.Wrap("Connecting to FTP server."));
        aq();
        SendCommand(null, false);
      }
      if (user.Length() > 0)
      {
        SendCommand(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("USER "), user), false);
      }
      if (password.Length() > 0)
      {
        SendCommand(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("PASS "), password), false);
      }
      if (account.Length() > 0)
      {
        SendCommand(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("ACCT "), account), false);
      }
      h(ga);
    }

    public new void a(bool connected)
    {
      ((ipw61c17i)this).a(connected);
      if (!connected)
      {
        CloseDataConnection();
      }
    }

    private void Logoff()
    {
      if (a2())
      {
        try
        {
          // A failing QUIT is ignored. The connection is always dropped afterwards.
          try
          {
            a(2, j2cs.JavaString.Wrap("Forcing disconnection from FTP server."));
            SendCommand(j2cs.JavaString.Wrap("QUIT"), false);
          }
          catch (ipw61c17x)
          {
          }
        }
        finally
        {
          base.e(null);
          a(false);
        }
      }
    }

    internal override void d()
    {
      lock (((ipw61c17aq)this).s)
      {
        // Waits, pumping events, while another reply read is in progress, so that two readers
        // never take lines from the same reply.
        while (readingReply)
        {
          bh();
        }
        try
        {
          readingReply = true;
          base.d();
        }
        finally
        {
          readingReply = false;
        }
      }
    }

    public void g(j2cs.JavaString command)
    {
      rawCommand = command != null ? command : ipw61c17aq.d;
      Execute(18);
    }

    internal override void m()
    {
      lock (((ipw61c17aq)this).s)
      {
        base.m();
        if (dataConnection != null)
        {
          dataConnection.m();
        }
      }
    }

    public bool i()
    {
      bool result = currentOperation == 0;
      return result;
    }

    public void g(int operation)
    {
      Execute(operation);
    }

    /// <summary>
    /// Runs one numbered operation under the shared lock. Only one operation may run at a time. A
    /// second call while one is running throws error 143, except for 14 and 15 (TYPE changes made
    /// from inside Logon and ListDirectory) and 1 (abort). Operation 0 skips all of this and only
    /// calls m().
    /// </summary>
    private void Execute(int operation)
    {
      if (operation == 0)
      {
        m();
      }
      else
      {
        int previousOperation = currentOperation;
        ipw61c17x error;
        lock (((ipw61c17aq)this).s)
        {
          if (operation == 1)
          {
            if (!a2() || currentOperation == 0)
            {
              return;
            }
          }
          // While another operation runs, 14, 15 and 1 still return without doing anything unless
          // the running operation is 2, 5, 12, 13, 4, 8 or 9. Those are the ones that switch TYPE
          // themselves or move data.
          if (currentOperation != 0)
          {
            if (operation != 14 && operation != 15 && operation != 1)
            {
              throw new ipw61c17ak(143);
            }
            if (currentOperation != 2 && currentOperation != 5 && currentOperation != 12 && currentOperation != 13 && currentOperation != 4 && currentOperation != 8 && currentOperation != 9)
            {
              return;
            }
          }
          n();
          // Any operation other than logon (2), logoff (3) or abort (1) first logs on through a
          // nested Execute(2) when not connected. This runs before currentOperation is set, so the
          // nested call does not hit the busy check.
          if (!a2() && operation != 2 && operation != 3 && operation != 1)
          {
            Execute(2);
          }
          currentOperation = operation;
        }
        lock (((ipw61c17aq)this).s)
        {
          error = null;
          try
          {
            switch (operation)
            {
              case 1:
                a();
                break;
              case 2:
                Logon();
                break;
              case 3:
                Logoff();
                break;
              case 4:
                Download();
                break;
              case 5:
              case 12:
              case 13:
                Upload(operation);
                break;
              case 6:
                SendCommand(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("DELE "), remoteFile), false);
                break;
              case 7:
                SendCommand(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("RNFR "), remoteFile), false);
                SendCommand(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("RNTO "), renameTarget), false);
                break;
              case 8:
              case 9:
                ListDirectory(operation);
                break;
              case 10:
                SendCommand(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("MKD "), remoteFile), false);
                break;
              case 11:
                SendCommand(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("RMD "), remoteFile), false);
                break;
              case 14:
                SendCommand(j2cs.JavaString.Wrap("TYPE A"), false);
                break;
              case 15:
                SendCommand(j2cs.JavaString.Wrap("TYPE I"), false);
                break;
              case 16:
                // The exact path ".." becomes CDUP instead of CWD.
                if (remotePath.Equals(".."))
                {
                  SendCommand(j2cs.JavaString.Wrap("CDUP"), false);
                }
                else
                {
                  SendCommand(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("CWD "), remotePath), false);
                }
                break;
              case 17:
                SendCommand(j2cs.JavaString.Wrap("PWD"), false);
                break;
              case 19:
                SendCommand(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("MDTM "), remoteFile), false);
                break;
              case 20:
                SendCommand(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("SIZE "), remoteFile), false);
                break;
              case 18:
                SendCommand(rawCommand, false);
                break;
            }
          }
          catch (ipw61c17x caught)
          {
            error = caught;
          }
          // Abort (1) must leave the data connection of the running operation open for that
          // operation to finish with. Every other operation closes its own.
          if (operation != 1)
          {
            CloseDataConnection();
          }
          if (cg != null)
          {
            error = cg;
          }
          // If an abort was flagged during this call, the aborted operation reports error 148. The
          // abort call itself reports nothing.
          if (currentOperation == 1)
          {
            error = operation == 1 ? null : new ipw61c17ak(148);
          }
          try
          {
            if (error != null)
            {
              // Error 201 also tears down the control connection. A failure during that teardown
              // is dropped so the original error is the one thrown.
              if (error.b() == 201)
              {
                try
                {
                  ((ipw61c17i)this).a(false, true);
                }
                catch (ipw61c17x)
                {
                }
              }
              throw error;
            }
          }
          finally
          {
            // This restores the operation that was running before, which is normally 0. After an
            // abort, only the aborted call resets the state to 0, so the abort call does not clear
            // the flag before the aborted operation has seen it.
            if (currentOperation != 1)
            {
              currentOperation = previousOperation;
            }
            else if (operation != 1)
            {
              currentOperation = 0;
            }
            y();
          }
        }
      }
    }
    /// <summary>
    /// Sums the ports in a comma-separated list. "n" means n alone, "-n" means 1..n, "n-" means
    /// n..65535 and "a-b" means a..b. For example, "1000-1002,2000" counts 3 + 1 = 4. Entries that
    /// do not parse are skipped.
    /// </summary>
    private static int CountPorts(j2cs.JavaString ranges)
    {
      j2cs.StringTokenizer tokens = new j2cs.StringTokenizer(ranges, j2cs.JavaString.Wrap(","));
      int count = 0;
      j2cs.JavaString range;
      int low, high, dash;
      while (tokens.HasMoreTokens())
      {
        range = tokens.NextToken().Trim();
        low = 0;
        high = 0;
        dash = range.IndexOf('-');
        try
        {
          if (dash == -1)
          {
            low = high = Int32.Parse(j2cs.JavaString.Unwrap(range));
          }
          else if (dash == 0)
          {
            low = 1;
            high = Int32.Parse(range.Substring(1));
          }
          else if (dash < range.Length() - 1)
          {
            low = Int32.Parse(range.Substring(0, dash));
            high = Int32.Parse(range.Substring(dash + 1));
          }
          else
          {
            low = Int32.Parse(range.Substring(0, dash));
            high = 65535;
          }
        }
        catch (Exception)
        {
          continue;
        }
        count += high - low + 1;
      }
      int result = count;
      return result;
    }
    /// <summary>
    /// Returns the port after current within the list. If current is not inside any range, it
    /// returns the lowest range start above current. If there is none, it wraps to the lowest start
    /// overall, or returns 0 for an empty list. For "1000-1002": 0 gives 1000, 1000 gives 1001, and
    /// 1002 wraps to 1000.
    /// </summary>
    private static int NextPort(j2cs.JavaString ranges, int current)
    {
      j2cs.StringTokenizer tokens = new j2cs.StringTokenizer(ranges, j2cs.JavaString.Wrap(","));
      int nextLow = 65536;
      int lowest = 65536;
      j2cs.JavaString range;
      int low, high, dash, result;
      while (tokens.HasMoreTokens())
      {
        range = tokens.NextToken().Trim();
        low = 0;
        high = 0;
        dash = range.IndexOf('-');
        try
        {
          if (dash == -1)
          {
            low = high = Int32.Parse(j2cs.JavaString.Unwrap(range));
          }
          else if (dash == 0)
          {
            low = 1;
            high = Int32.Parse(range.Substring(1));
          }
          else if (dash < range.Length() - 1)
          {
            low = Int32.Parse(range.Substring(0, dash));
            high = Int32.Parse(range.Substring(dash + 1));
          }
          else
          {
            low = Int32.Parse(range.Substring(0, dash));
            high = 65535;
          }
        }
        catch (Exception)
        {
          continue;
        }
        if (current < high)
        {
          if (low <= current)
          {
            return current + 1;
          }
          if (low < nextLow)
          {
            nextLow = low;
          }
        }
        if (low < lowest)
        {
          lowest = low;
        }
      }
      result = nextLow < 65536 ? nextLow : lowest < 65536 ? lowest : 0;
      return result;
    }
    public override void e(j2cs.JavaString text, int code, j2cs.JavaString description, j2cs.JavaString extra)
    {
      if (events != null)
      {
        events.a(text, code, description);
      }
    }

    public virtual void a(int direction, j2cs.JavaString message)
    {
      lock (((ipw61c17aq)this).s)
      {
        // Events are suppressed once cg is set, so callbacks stop after a fatal error.
        if (cg == null && events != null)
        {
          events.b(direction, message);
        }
      }
    }

    public virtual void q()
    {
      lock (((ipw61c17aq)this).s)
      {
        if (cg == null && events != null)
        {
          events.b();
        }
      }
    }

    public override void ar(long bytesTransferred, byte[] data)
    {
      if (cg == null && events != null)
      {
        events.a(bytesTransferred, data);
      }
    }

    public virtual void aa()
    {
      lock (((ipw61c17aq)this).s)
      {
        if (cg == null && events != null)
        {
          events.a();
        }
      }
    }

    public virtual void a(j2cs.JavaString entry, j2cs.JavaString fileName, bool isDirectory, long fileSize, j2cs.JavaString fileTime)
    {
      if (cg == null && events != null)
      {
        events.a(entry, fileName, isDirectory, fileSize, fileTime);
      }
    }

    public override void al(ipw61c17x error)
    {
      if (cg == null && events != null)
      {
        if (error != null)
        {
          events.a(error.b(), error.an());
        }
        else
        {
          events.a(0, j2cs.JavaString.Wrap("OK"));
        }
      }
    }

    public ipw61c17g(object owner, object context)
        : base(owner, context)
    {
      rawCommand = j2cs.JavaString.Wrap("");
      currentOperation = 0;
      ga = 0;
      startByte = j2cs.JavaString.Wrap("0");
      passive = false;
      readingReply = false;
      portRange = ipw61c17aq.d;
      lastPort = 0;
      overwrite = true;
      reservedFlagA = false;
      reservedFlagB = false;
      useEpsv = false;
      connectDataFirst = true;
      useRemoteHostForPassive = false;
      events = null;
      if (owner is ipw61c17ad)
      {
        events = (ipw61c17ad)owner;
      }
      try
      {
        // The defaults (port 21 and 20480 for the two buffer values) are set individually, and
        // failures are ignored so construction still completes.
        k(21);
      }
      catch (ipw61c17x)
      {
      }
      try
      {
        c(20480);
      }
      catch (ipw61c17x)
      {
      }
      try
      {
        b(20480);
      }
      catch (ipw61c17x)
      {
      }
      ResetProperties();
      base.d(ipw61c17aq.k);
      h(true);
    }
    private j2cs.JavaString rawCommand;
    private ipw61c17ap dataConnection;
    private int currentOperation;
    internal int ga;
    private j2cs.JavaString startByte;
    private bool passive;
    private j2cs.JavaString user;
    private j2cs.JavaString password;
    private j2cs.JavaString account;
    private j2cs.JavaString remotePath;
    private j2cs.JavaString remoteFile;
    private j2cs.JavaString renameTarget;
    private j2cs.JavaString reservedValue;

    private bool readingReply;
    private j2cs.JavaString portRange;
    private int lastPort;
    private bool overwrite;
    private bool reservedFlagA;
    private bool reservedFlagB;
    private bool useEpsv;
    private bool connectDataFirst;
    private bool useRemoteHostForPassive;
    private ipw61c17ad events;

    protected internal static byte[] ft = ipw61c17e.a(j2cs.JavaString.Wrap("220"));
    protected internal static byte[] fu = ipw61c17e.a(j2cs.JavaString.Wrap("234"));
    protected internal static byte[] fv = ipw61c17e.a(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("AUTH TLS"), ipw61c17aq.g));
    protected internal static byte[] fw = ipw61c17e.a(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("AUTH SSL"), ipw61c17aq.g));
  }
}
