/*
 * Drives an FTP session over the inherited control connection, with a separate DataConnection for
 * transfers and listings. Each public action stores its arguments in fields and passes a numeric
 * operation code through Run to Execute. Execute serializes work under syncRoot, records the
 * running code in currentOperation, logs on automatically when needed, dispatches to a helper,
 * then closes the data connection and rethrows any error. The helpers send commands through
 * SendCommand, which checks reply classes, and open data channels either passively (PASV/EPSV) or
 * actively (PORT). Events go to an IFtpEvents owner until connectionError is set.
 */
using System;
using System.IO;

namespace nsoftware.core
{
  internal class FtpClient : TransferConnection
  {
    /// <summary>
    /// Operation 1 does nothing when the client is disconnected or idle. Otherwise it calls
    /// CloseOtherConnections, and the operation it interrupts ends with error 148.
    /// </summary>
    public void Abort()
    {
      Run(1);
    }

    /// <summary>
    /// Operation 12 sends APPE with remoteFile, going through DoUpload like Upload.
    /// </summary>
    public void Append()
    {
      Run(12);
    }

    /// <summary>
    /// The name is kept in remoteFile, so it replaces whatever remoteFile held before and stays
    /// there for later calls.
    /// </summary>
    public void DeleteFile(j2cs.JavaString fileName)
    {
      SetRemoteFile(fileName);
      Run(6);
    }

    public void Download()
    {
      Run(4);
    }

    /// <summary>
    /// Operation 0 makes Execute call m() directly, without taking the lock or touching
    /// currentOperation.
    /// </summary>
    public void ae()
    {
      Run(0);
    }

    public void ListDirectory()
    {
      Run(8);
    }

    public void ListDirectoryLong()
    {
      Run(9);
    }

    /// <summary>
    /// Operation 3 sends QUIT and always disconnects, even when QUIT fails.
    /// </summary>
    public void Logoff()
    {
      Run(3);
    }

    public void Logon()
    {
      Run(2);
    }

    /// <summary>
    /// The directory name goes through remoteFile, which MKD reads in Execute, so it overwrites the
    /// stored remote file name.
    /// </summary>
    public void MakeDirectory(j2cs.JavaString directory)
    {
      SetRemoteFile(directory);
      Run(10);
    }

    public void RemoveDirectory(j2cs.JavaString directory)
    {
      SetRemoteFile(directory);
      Run(11);
    }

    /// <summary>
    /// remoteFile is the source name. The new name is kept in renameTarget for the RNTO that
    /// follows RNFR.
    /// </summary>
    public void RenameFile(j2cs.JavaString newName)
    {
      renameTarget = newName;
      Run(7);
    }

    /// <summary>
    /// Operation 13 sends a bare STOU, so no remoteFile is needed.
    /// </summary>
    public void StoreUnique()
    {
      Run(13);
    }

    public void Upload()
    {
      Run(5);
    }

    /// <summary>
    /// Handles four setting names here and passes any other name to the base class. A query returns
    /// the current value as text. A set stores the value and returns EmptyText.
    /// </summary>
    protected internal override j2cs.JavaString ApplySetting(ConfigSetting setting)
    {
      j2cs.JavaString result;
      if (setting.HasName(j2cs.JavaString.Wrap("PortRange")))
      {
        if (!setting.IsQuery())
        {
          SetPortRange(setting.GetValue());
          result = CoreBase.EmptyText;
        }
        else
        {
          result = j2cs.JavaString.Concat(CoreBase.EmptyText, GetPortRange());
        }
      }
      else if (setting.HasName(j2cs.JavaString.Wrap("ConnectDIFirst")))
      {
        if (setting.IsQuery())
        {
          result = j2cs.JavaString.Wrap(j2cs.JavaString.Unwrap(CoreBase.EmptyText) + GetConnectDataFirst());
        }
        else
        {
          SetConnectDataFirst(setting.GetBoolean());
          result = CoreBase.EmptyText;
        }
      }
      else if (setting.HasName(j2cs.JavaString.Wrap("UseRemoteHostAddressForPassive")))
      {
        if (!setting.IsQuery())
        {
          useRemoteHostForPassive = setting.GetBoolean();
          result = CoreBase.EmptyText;
        }
        else
        {
          result = j2cs.JavaString.Wrap(j2cs.JavaString.Unwrap(CoreBase.EmptyText) + useRemoteHostForPassive);
        }
      }
      else if (setting.HasName(j2cs.JavaString.Wrap("UseEPSV")))
      {
        if (!setting.IsQuery())
        {
          useEpsv = setting.GetBoolean();
          result = CoreBase.EmptyText;
        }
        else
        {
          result = j2cs.JavaString.Wrap(j2cs.JavaString.Unwrap(CoreBase.EmptyText) + useEpsv);
        }
      }
      else
      {
        result = base.ApplySetting(setting);
      }
      return result;
    }
    private bool GetConnectDataFirst()
    {
      return connectDataFirst;
    }
    private void SetConnectDataFirst(bool value)
    {
      connectDataFirst = value;
    }
    /// <summary>
    /// Holding the lock keeps dataConnection from being replaced mid-call, so both channels get the
    /// same timeout.
    /// </summary>
    public void SetAllTimeouts(int value)
    {
      lock (syncRoot)
      {
        if (dataConnection != null)
        {
          dataConnection.SetTimeout(value);
        }
        base.SetTimeout(value);
      }
    }

    /// <summary>
    /// Applies to the data connection too when one is open. DoDownload later overrides it with
    /// 65536 for its own data connection.
    /// </summary>
    public override void SetReceiveBufferSize(int value)
    {
      lock (syncRoot)
      {
        base.SetReceiveBufferSize(value);
        if (dataConnection != null)
        {
          dataConnection.SetReceiveBufferSize(value);
        }
      }
    }

    /// <summary>
    /// DoUpload overrides this with 65536 for its own data connection.
    /// </summary>
    public override void SetSendBufferSize(int value)
    {
      lock (syncRoot)
      {
        base.SetSendBufferSize(value);
        if (dataConnection != null)
        {
          dataConnection.SetSendBufferSize(value);
        }
      }
    }

    /// <summary>
    /// Runs from the constructor so these fields are never null, and Length() checks such as those
    /// in DoLogon are always valid.
    /// </summary>
    private void ResetProperties()
    {
      user = password = account = base.localFile = remotePath = remoteFile = reservedValue = CoreBase.EmptyText;
    }

    public void SetOverwrite(bool value)
    {
      overwrite = value;
    }

    public bool GetOverwrite()
    {
      return overwrite;
    }

    /// <summary>
    /// Sends a command, or with a null command only reads a reply, then keeps reading until a final
    /// reply. readOnly reads once through PollLine() and returns when nothing has arrived.
    /// Otherwise the command plus line terminator is written first. A 1xx, 2xx or 3xx final reply
    /// returns with the text left in base.replyLine. A 4xx, 5xx or malformed reply throws error
    /// 141.
    /// </summary>
    private void SendCommand(j2cs.JavaString command, bool readOnly)
    {
      if (command != null)
      {
        OnPITrail(0, command);
      }
      if (readOnly)
      {
        PollLine();
        if (base.replyLine == null)
        {
          return;
        }
      }
      else
      {
        SendAndReadLine(command, CoreBase.CrLfText);
      }
      bool protocolError = false;
      // An empty multiLineCode means no multi-line reply is open. For example, "211-Features" sets
      // it to "211", lines that do not start with "211" are skipped, and "211 End" clears it and
      // then returns as a final 2xx reply.
      j2cs.JavaString multiLineCode = j2cs.JavaString.Wrap("");
      for (; ; )
      {
        OnPITrail(1, base.replyLine);
        // An abort does not stop reply processing. The reply is still read and checked, and only a
        // trail note is added.
        if (currentOperation == 1)
        {
          OnPITrail(2, j2cs.JavaString.Concat(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("Ignoring reply \""), base.replyLine), j2cs.JavaString.Wrap("\" due to client abort request.")));
        }
        // A line such as "211-more" also matches, clears the code, and then opens the block again
        // through the '-' branch below.
        if (multiLineCode.Length() > 0 && base.replyLine.StartsWith(j2cs.JavaString.Unwrap(multiLineCode)))
        {
          multiLineCode = CoreBase.EmptyText;
        }
        if (multiLineCode.Length() == 0)
        {
          // A line such as "220" is too short to hold a code and separator, so it counts as a
          // protocol error.
          if (base.replyLine.Length() < 4)
          {
            protocolError = true;
          }
          else if (base.replyLine.CharAt(3) != '-')
          {
            char replyClass = base.replyLine.CharAt(0);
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
              // The parse only checks that the three characters form a number. For example, "abc-"
              // fails here.
              Int32.Parse(base.replyLine.Substring(0, 3));
              multiLineCode = j2cs.JavaString.Wrap(base.replyLine.Substring(0, 3));
            }
            catch (FormatException)
            {
              protocolError = true;
            }
          }
        }
        if (protocolError)
        {
          throw new FtpException(141, j2cs.JavaString.Concat(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("FTP protocol error. "), base.replyLine), j2cs.JavaString.Wrap(".")));
        }
        // Goes through the override below, which waits for any other reader before filling
        // base.replyLine.
        ReadLine();
      }
    }

    public void SetUser(j2cs.JavaString value)
    {
      // null is stored as EmptyText, and DoLogon then skips USER entirely.
      user = value != null ? value : CoreBase.EmptyText;
    }

    public j2cs.JavaString GetUser()
    {
      return user;
    }

    public void SetPassword(j2cs.JavaString value)
    {
      password = value != null ? value : CoreBase.EmptyText;
    }

    public j2cs.JavaString GetPassword()
    {
      return password;
    }

    public void SetAccount(j2cs.JavaString value)
    {
      account = value != null ? value : CoreBase.EmptyText;
    }

    public j2cs.JavaString GetAccount()
    {
      return account;
    }

    /// <summary>
    /// When connected, the change takes effect at once through operation 16 (CWD, or CDUP for
    /// ".."). Called during another operation, that Execute throws 143. When disconnected, the path
    /// is only stored.
    /// </summary>
    public void SetRemotePath(j2cs.JavaString value)
    {
      lock (syncRoot)
      {
        remotePath = value != null ? value : CoreBase.EmptyText;
        if (IsConnected())
        {
          Execute(16);
        }
      }
    }

    /// <summary>
    /// When connected, sends PWD and keeps the text inside the first pair of double quotes, such as
    /// /pub from a reply 257 "/pub". A failed PWD or a reply without quotes leaves remotePath
    /// empty. When disconnected, returns the stored value.
    /// </summary>
    public j2cs.JavaString GetRemotePath()
    {
      int start, end;
      j2cs.JavaString result;
      lock (syncRoot)
      {
        if (IsConnected())
        {
          try
          {
            Execute(17);
            start = base.replyLine.IndexOf("\"") + 1;
            end = base.replyLine.IndexOf("\"", start);
            remotePath = j2cs.JavaString.Wrap(base.replyLine.Substring(start, end));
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

    public void SetRemoteFile(j2cs.JavaString value)
    {
      remoteFile = value != null ? value : CoreBase.EmptyText;
    }

    public j2cs.JavaString GetRemoteFile()
    {
      return remoteFile;
    }

    private j2cs.JavaString FormatModificationTime(j2cs.JavaString timestamp)
    {
      // Expects an MDTM value in the form YYYYMMDDhhmmss. A DateTime built this way has an
      // unspecified kind, which ToLocalTime treats as UTC. Any parse failure in
      // GetModificationTime() yields an empty result.
      DateTime time = new DateTime(Int32.Parse(timestamp.Substring(0, 4)), Int32.Parse(timestamp.Substring(4, 6)), Int32.Parse(timestamp.Substring(6, 8)), Int32.Parse(timestamp.Substring(8, 10)), Int32.Parse(timestamp.Substring(10, 12)), Int32.Parse(timestamp.Substring(12, 14)));
      // ToString formats the local time with the current culture.
      return j2cs.JavaString.Wrap(time.ToLocalTime().ToString());
    }

    /// <summary>
    /// Skips the four characters of code and space (such as "213 ") before parsing. A failed MDTM,
    /// throwing on a 4xx/5xx reply, also ends in the empty result.
    /// </summary>
    public j2cs.JavaString GetModificationTime()
    {
      j2cs.JavaString result;
      lock (syncRoot)
      {
        try
        {
          Execute(19);
          result = FormatModificationTime(j2cs.JavaString.Wrap(base.replyLine.Substring(4)));
        }
        catch (Exception)
        {
          result = CoreBase.EmptyText;
        }
      }
      return result;
    }

    /// <summary>
    /// A failed SIZE, non-numeric text, or a size beyond the int range all produce 0.
    /// </summary>
    public int GetFileSize()
    {
      int result;
      lock (syncRoot)
      {
        try
        {
          Execute(20);
          result = Int32.Parse(base.replyLine.Substring(4));
        }
        catch (Exception)
        {
          result = 0;
        }
      }
      return result;
    }

    /// <summary>
    /// Read by OpenDataConnection. true selects PASV/EPSV, false selects PORT.
    /// </summary>
    public virtual void SetPassive(bool value)
    {
      passive = value;
    }

    public bool GetPassive()
    {
      return passive;
    }

    /// <summary>
    /// Mode 1 sends TYPE A and mode 2 sends TYPE I. Any other value, including the default 0, is
    /// stored without sending anything. When disconnected the value is only stored, and DoLogon
    /// sends it on the next logon.
    /// </summary>
    public void SetTransferMode(int mode)
    {
      lock (syncRoot)
      {
        if (IsConnected())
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
        transferMode = mode;
      }
    }

    public int GetTransferMode()
    {
      return transferMode;
    }

    public j2cs.JavaString GetStartByte()
    {
      return startByte;
    }

    /// <summary>
    /// "0" means no resume: REST is sent only when the value differs from "0". The data-connection
    /// byte counters are seeded from this text, and a parse failure there is ignored.
    /// </summary>
    public void SetStartByte(j2cs.JavaString value)
    {
      startByte = value == null || value.Length() == 0 ? j2cs.JavaString.Wrap("0") : value;
    }

    public j2cs.JavaString GetPortRange()
    {
      return portRange;
    }

    /// <summary>
    /// Parsed by CountPorts and NextPort as a comma-separated list of ports or ranges. An empty
    /// value makes active mode try once with the port NextPort returns, which is 0.
    /// </summary>
    public void SetPortRange(j2cs.JavaString value)
    {
      portRange = value == null ? CoreBase.EmptyText : value;
    }

    private void OpenPassiveDataConnection(j2cs.JavaString command)
    {
      // EPSV replies carry only a port, while PASV replies carry host octets and port bytes.
      SendCommand(j2cs.JavaString.Wrap(useEpsv ? "EPSV" : "PASV"), false);
      j2cs.JavaString host;
      int port;
      // Skips the three-digit code and separator, then scans forward to the first digit of the
      // address data.
      int start = 4;
      int end = base.replyLine.Length() - 1;
      while (!char.IsDigit(base.replyLine.CharAt(start)))
      {
        start++;
        if (start >= base.replyLine.Length())
        {
          break;
        }
      }
      // Scans back past trailing characters such as ")" or "|" to the last digit. A reply with no
      // digits after the code throws 141.
      while (!char.IsDigit(base.replyLine.CharAt(end)))
      {
        end--;
        if (end <= start)
        {
          throw new FtpException(141, j2cs.JavaString.Wrap("PASV reply does not contain host or port."));
        }
      }
      // Makes end exclusive for the Substring calls below.
      end++;
      if (useEpsv)
      {
        // EPSV reports no address, so the control connection's remote host is used. For example,
        // "(|||5001|)" yields port 5001.
        host = GetRemoteHost();
        try
        {
          port = Int32.Parse(base.replyLine.Substring(start, end));
        }
        catch (FormatException)
        {
          throw new FtpException(141);
        }
      }
      else
      {
        j2cs.JavaString hostAndPort = j2cs.JavaString.Wrap(base.replyLine.Substring(start, end));
        j2cs.StringTokenizer tokens = new j2cs.StringTokenizer(hostAndPort, j2cs.JavaString.Wrap(","));
        // Six comma-separated numbers are required: four address octets, then the port high and
        // low bytes.
        if (tokens.CountTokens() < 6)
        {
          throw new FtpException(141);
        }
        j2cs.JavaStringBuilder address = new j2cs.JavaStringBuilder();
        for (int i = 0; i < 3; i++)
        {
          address.Append(j2cs.JavaString.Unwrap(tokens.NextToken())).Append(".");
        }
        address.Append(j2cs.JavaString.Unwrap(tokens.NextToken()));
        // useRemoteHostForPassive ignores the address in the reply and connects to the control
        // connection's host instead.
        host = useRemoteHostForPassive ? GetRemoteHost() : address.ToJavaString();
        try
        {
          // For example, port bytes 19 and 137 give 19*256+137 = 5001.
          port = Int32.Parse(j2cs.JavaString.Unwrap(tokens.NextToken())) * 256 + Int32.Parse(j2cs.JavaString.Unwrap(tokens.NextToken()));
        }
        catch (FormatException)
        {
          throw new FtpException(141);
        }
      }
      dataConnection = new DataConnection(this, syncRoot);
      dataConnection.d = d;
      dataConnection.ci = ci;
      dataConnection.ag(bf());
      dataConnection.SetLocalHost(GetLocalHost());
      dataConnection.SetRemoteHost(host);
      dataConnection.SetRemotePort(port);
      dataConnection.m(be());
      dataConnection.x(a4());
      dataConnection.SetReceiving(IsReceiving());
      dataConnection.v(aw());
      dataConnection.u(bd());
      dataConnection.SetSendBufferSize(bb());
      // With connectDataFirst false, REST and the transfer command go out before the data socket
      // connects. Only operations 4 and 5 send REST, so APPE and STOU never resume.
      if (!connectDataFirst)
      {
        if (currentOperation == 5 || currentOperation == 4)
        {
          if (!startByte.Equals("0"))
          {
            SendCommand(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("REST "), startByte), false);
            // Null marks that the transfer command's own reply has not been read yet. The loops
            // below and the finally block rely on this.
            base.replyLine = null;
          }
        }
        WriteLine(j2cs.JavaString.Concat(command, CoreBase.CrLfText));
        OnPITrail(0, command);
      }
      try
      {
        dataConnection.SetReceiving(false);
        dataConnection.SetConnected(true, false);
        // Cleared again so the polling loop waits for the transfer command's reply, not an earlier
        // one.
        base.replyLine = null;
        if (connectDataFirst)
        {
          if (currentOperation == 5 || currentOperation == 4)
          {
            if (!startByte.Equals("0"))
            {
              SendCommand(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("REST "), startByte), false);
              base.replyLine = null;
            }
          }
          WriteLine(j2cs.JavaString.Concat(command, CoreBase.CrLfText));
          OnPITrail(0, command);
        }
        // Pumps events until the data connection reports connectEnded. Meanwhile it polls the
        // control channel so an early error reply is noticed.
        while (IsConnected() && !dataConnection.connectEnded)
        {
          DoEvents();
          if (base.replyLine == null)
          {
            // A read-only poll. An error reply arriving here throws and ends the wait.
            SendCommand(null, true);
          }
        }
      }
      finally
      {
        // Blocks for the preliminary reply, such as 150, if it has not arrived during the connect
        // wait. This runs even when connecting failed.
        if (base.replyLine == null)
        {
          SendCommand(null, false);
        }
      }
    }

    private void OpenActiveDataConnection(j2cs.JavaString command)
    {
      j2cs.ServerSocket listener = null;
      try
      {
        System.Net.IPAddress localAddress = j2cs.InetAddress.GetByName(GetLocalHost());
        // A count of 0 means the range is empty or cannot be parsed, so one bind is tried on the
        // port NextPort returns, with no retries.
        if (CountPorts(portRange) == 0)
        {
          lastPort = NextPort(portRange, lastPort);
          listener = new j2cs.ServerSocket(lastPort, 50, localAddress);
        }
        else
        {
          // Tries at most as many ports as the range holds, moving on from lastPort each time. For
          // example, "5000-5002" with lastPort 0 tries 5000, 5001 and 5002. A port that fails to
          // bind is skipped.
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
            throw new FtpException(147, j2cs.JavaString.Wrap("Port Range contains no valid unused ports."));
          }
        }
        // The 100 ms accept timeout lets the loop below pump events and poll the control channel
        // between attempts.
        listener.SetSoTimeout(100);
        // Builds the PORT argument: each dotted octet of the local address followed by a comma,
        // then the port's high and low bytes. For example, port 5001 adds "19,137".
        j2cs.StringTokenizer octets = new j2cs.StringTokenizer(j2cs.JavaString.Wrap(localAddress.ToString()), j2cs.JavaString.Wrap("."));
        j2cs.JavaStringBuilder portArgument = new j2cs.JavaStringBuilder();
        while (octets.HasMoreElements())
        {
          portArgument.Append(j2cs.JavaString.Unwrap(j2cs.JavaString.Concat(octets.NextToken(), j2cs.JavaString.Wrap(","))));
        }
        int listenPort = listener.GetLocalPort();
        portArgument.Append(listenPort / 256).Append(",").Append(listenPort % 256);
        // PORT must get a 1xx–3xx reply before REST and the transfer command, otherwise
        // SendCommand throws.
        SendCommand(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("PORT "), portArgument.ToJavaString()), false);
        if (currentOperation == 5 || currentOperation == 4)
        {
          if (!startByte.Equals("0"))
          {
            SendCommand(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("REST "), startByte), false);
            base.replyLine = null;
          }
        }
        WriteLine(j2cs.JavaString.Concat(command, CoreBase.CrLfText));
        OnPITrail(0, command);
        // Marks the transfer command's reply as pending. It is polled during the accept loop and
        // awaited after it.
        base.replyLine = null;
        // Accepts until a connection arrives, the session drops, or connectionError is set. A
        // j2cs.SocketTimeoutException from the accept causes events to be pumped and the control
        // channel to be polled before it tries again.
        while (IsConnected() && connectionError == null)
        {
          try
          {
            System.Net.Sockets.Socket socket = listener.Accept();
            dataConnection = new DataConnection(this, socket, syncRoot);
            dataConnection.d = d;
            dataConnection.ci = ci;
            dataConnection.ag(bf());
            dataConnection.Connect();
            break;
          }
          catch (j2cs.SocketTimeoutException)
          {
            lock (syncRoot)
            {
              DoEvents();
              if (base.replyLine == null)
              {
                SendCommand(null, true);
              }
            }
          }
        }
        if (base.replyLine == null)
        {
          SendCommand(null, false);
        }
      }
      catch (EngineException componentError)
      {
        throw componentError;
      }
      catch (Exception otherError)
      {
        throw new FtpException(700, j2cs.JavaString.Wrap(otherError.Message));
      }
      finally
      {
        // The listening socket is always closed once this method ends, and a failure while closing
        // is ignored.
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
    /// With overwrite off, an existing local file named in base.localFile fails with 144 before
    /// anything is sent. An empty remote file name fails with 146.
    /// </summary>
    private void DoDownload()
    {
      if (!overwrite && base.localFile.Length() > 0 && (new j2cs.FilePath(j2cs.JavaString.Unwrap(base.localFile))).Exists())
      {
        throw new FtpException(144);
      }
      if (remoteFile.Length() == 0)
      {
        throw new FtpException(146);
      }
      OpenDataConnection(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("RETR "), remoteFile));
      // An empty localFile is passed on as it is. The overwrite check above applies only to a
      // non-empty name.
      dataConnection.localFile = base.localFile;
      try
      {
        // Seeding the counter with the resume offset keeps byte counts continuous. A non-numeric
        // startByte leaves the counter unchanged.
        dataConnection.receivedBytes = Int32.Parse(j2cs.JavaString.Unwrap(startByte));
      }
      catch (Exception)
      {
      }
      dataConnection.SetReceiveBufferSize(65536);
      dataConnection.j(65536);
      try
      {
        dataConnection.ReceiveTransfer();
        if (dataConnection.transferError != null)
        {
          // A failure recorded by the data connection during the transfer surfaces here as this
          // operation's error.
          throw dataConnection.transferError;
        }
      }
      finally
      {
        // Reads the final transfer reply even on failure. A 4xx/5xx reply there throws from the
        // finally block and replaces any earlier exception.
        SendCommand(null, false);
      }
    }

    private void DoUpload(int operation)
    {
      j2cs.JavaString command = null;
      // STOU lets the server choose the name, so the empty-remoteFile check applies only to STOR
      // and APPE.
      if (operation == 13)
      {
        command = j2cs.JavaString.Wrap("STOU");
      }
      else
      {
        if (remoteFile.Length() == 0)
        {
          throw new FtpException(146);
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
      dataConnection.localFile = base.localFile;
      try
      {
        // Same seeding as DoDownload, using the sent-bytes counter. A failed parse is ignored.
        dataConnection.bytesSent = Int32.Parse(j2cs.JavaString.Unwrap(startByte));
      }
      catch (Exception)
      {
      }
      OnStartTransfer();
      try
      {
        dataConnection.SetSendBufferSize(65536);
        // The second argument is true only in ASCII mode (transferMode 1).
        dataConnection.SendFile(2, transferMode == 1);
      }
      finally
      {
        // The data connection closes before the final reply is read, because in stream mode the
        // server sends its completion reply after the data stream ends.
        CloseDataConnection();
        SendCommand(null, false);
      }
      // Runs only when the send and the final reply both succeed, since it follows the finally
      // block.
      OnEndTransfer();
    }

    /// <summary>
    /// Close errors are swallowed. The dataConnection reference itself is left in place.
    /// </summary>
    private void CloseDataConnection()
    {
      lock (syncRoot)
      {
        if (dataConnection != null)
        {
          try
          {
            dataConnection.SetConnected(false, false);
          }
          catch (EngineException)
          {
          }
        }
      }
    }

    private void DoListDirectory(int operation)
    {
      // Only mode 2 is switched. Mode 0 runs the listing with no TYPE command.
      bool wasBinary = transferMode == 2;
      try
      {
        // Listings are taken in ASCII type (SetTransferMode(1)). The type is switched back to
        // binary afterwards only if it was binary before.
        if (wasBinary)
        {
          SetTransferMode(1);
        }
        switch (operation)
        {
          case 8:
            // For example, a remoteFile of "*.txt" sends "NLST *.txt", and an empty remoteFile
            // sends a bare "NLST".
            OpenDataConnection(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("NLST"), remoteFile.Length() > 0 ? j2cs.JavaString.Concat(j2cs.JavaString.Wrap(" "), remoteFile) : CoreBase.EmptyText));
            dataConnection.ReceiveLines(2);
            break;
          case 9:
            OpenDataConnection(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("LIST"), remoteFile.Length() > 0 ? j2cs.JavaString.Concat(j2cs.JavaString.Wrap(" "), remoteFile) : CoreBase.EmptyText));
            dataConnection.ReceiveLines(3);
            break;
        }
      }
      finally
      {
        // When the last reply was already 4xx/5xx, SendCommand has thrown on it and no further
        // reply follows, so reading again would wait for a line that never comes.
        if (base.replyLine == null || (!base.replyLine.StartsWith("4") && !base.replyLine.StartsWith("5")))
        {
          SendCommand(null, false);
        }
        if (wasBinary)
        {
          SetTransferMode(2);
        }
      }
    }

    private void DoLogon()
    {
      // After connecting, SendCommand with no command waits for the server greeting and rejects a
      // 4xx/5xx greeting.
      if (!IsConnected())
      {
        OnPITrail(2, j2cs.JavaString.Wrap("Connecting to FTP server."));
        Connect();
        SendCommand(null, false);
      }
      if (user.Length() > 0)
      {
        // A 331 "need password" reply is 3xx and accepted, so PASS follows. A 530 reply throws and
        // ends the logon.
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
      // Re-sends the stored TYPE now that the session is up. Nothing is sent for mode 0.
      SetTransferMode(transferMode);
    }

    /// <summary>
    /// The cast calls TcpConnection's own SetConnected. When disconnecting, the data connection is
    /// closed as well.
    /// </summary>
    public new void SetConnected(bool connected)
    {
      ((TcpConnection)this).SetConnected(connected);
      if (!connected)
      {
        CloseDataConnection();
      }
    }

    private void DoLogoff()
    {
      if (IsConnected())
      {
        try
        {
          try
          {
            OnPITrail(2, j2cs.JavaString.Wrap("Forcing disconnection from FTP server."));
            // A failing QUIT is ignored, and the finally block disconnects regardless.
            SendCommand(j2cs.JavaString.Wrap("QUIT"), false);
          }
          catch (EngineException)
          {
          }
        }
        finally
        {
          base.e(null);
          SetConnected(false);
        }
      }
    }

    /// <summary>
    /// Besides the lock, readingReply keeps a second read from starting while one is in progress,
    /// with DoEvents pumped while waiting. The flag is cleared in finally so a failed read cannot
    /// leave it set.
    /// </summary>
    internal override void ReadLine()
    {
      lock (syncRoot)
      {
        while (readingReply)
        {
          DoEvents();
        }
        try
        {
          readingReply = true;
          base.ReadLine();
        }
        finally
        {
          readingReply = false;
        }
      }
    }

    /// <summary>
    /// The text is sent as given through operation 18, and the reply stays in base.replyLine. null
    /// sends an empty line.
    /// </summary>
    public void SendRawCommand(j2cs.JavaString command)
    {
      rawCommand = command != null ? command : CoreBase.EmptyText;
      Execute(18);
    }

    /// <summary>
    /// Makes the same call on the data connection when one exists, under the lock.
    /// </summary>
    internal override void m()
    {
      lock (syncRoot)
      {
        base.m();
        if (dataConnection != null)
        {
          dataConnection.m();
        }
      }
    }

    public bool IsIdle()
    {
      return currentOperation == 0;
    }

    public void Run(int operation)
    {
      Execute(operation);
    }

    private void Execute(int operation)
    {
      // Operation codes: 1 abort, 2 logon, 3 logoff, 4 RETR, 5 STOR, 6 DELE, 7 rename, 8 NLST, 9
      // LIST, 10 MKD, 11 RMD, 12 APPE, 13 STOU, 14 TYPE A, 15 TYPE I, 16 CWD/CDUP, 17 PWD, 18 raw,
      // 19 MDTM, 20 SIZE.
      if (operation == 0)
      {
        m();
      }
      else
      {
        // Nested calls restore the outer code afterward. For example, DoListDirectory under code 8
        // calls SetTransferMode(1): Execute(14) is allowed because 8 is in the list below, runs as
        // 14, and then puts 8 back.
        int previousOperation = currentOperation;
        EngineException error;
        lock (syncRoot)
        {
          if (operation == 1)
          {
            if (!IsConnected() || currentOperation == 0)
            {
              return;
            }
          }
          // While another operation runs, 14, 15 and 1 still return without doing anything unless
          // the running operation is 2, 5, 12, 13, 4, 8 or 9. Those are the ones that switch TYPE
          // themselves or move data.
          if (currentOperation != 0)
          {
            // Any other operation started while one is running fails with 143.
            if (operation != 14 && operation != 15 && operation != 1)
            {
              throw new FtpException(143);
            }
            if (currentOperation != 2 && currentOperation != 5 && currentOperation != 12 && currentOperation != 13 && currentOperation != 4 && currentOperation != 8 && currentOperation != 9)
            {
              return;
            }
          }
          n();
          // Any operation other than logon, logoff or abort logs on first through a nested
          // Execute(2). A logon failure propagates before currentOperation is set.
          if (!IsConnected() && operation != 2 && operation != 3 && operation != 1)
          {
            Execute(2);
          }
          currentOperation = operation;
        }
        lock (syncRoot)
        {
          error = null;
          try
          {
            switch (operation)
            {
              case 1:
                CloseOtherConnections();
                break;
              case 2:
                DoLogon();
                break;
              case 3:
                DoLogoff();
                break;
              case 4:
                DoDownload();
                break;
              case 5:
              case 12:
              case 13:
                DoUpload(operation);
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
                DoListDirectory(operation);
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
          catch (EngineException caught)
          {
            error = caught;
          }
          // Every operation except abort closes the data connection, including after a failure.
          if (operation != 1)
          {
            CloseDataConnection();
          }
          // A recorded connection error takes precedence over this operation's own error.
          if (connectionError != null)
          {
            error = connectionError;
          }
          // currentOperation is 1 here when an abort ran during this operation. The interrupted
          // call then reports 148, while the abort call itself reports nothing.
          if (currentOperation == 1)
          {
            error = operation == 1 ? null : new FtpException(148);
          }
          try
          {
            if (error != null)
            {
              // Error 201 also drops the connection through the two-argument SetConnected,
              // ignoring errors from that call.
              if (error.GetCode() == 201)
              {
                try
                {
                  SetConnected(false, true);
                }
                catch (EngineException)
                {
                }
              }
              throw error;
            }
          }
          finally
          {
            // Normally the previous code comes back. After an abort, the interrupted call resets
            // to 0 so the client is idle. The abort call leaves 1 in place for that call to see.
            if (currentOperation != 1)
            {
              currentOperation = previousOperation;
            }
            else if (operation != 1)
            {
              currentOperation = 0;
            }
            ClearTransferThread();
          }
        }
      }
    }
    /// <summary>
    /// Accepted tokens are "n", "-n" (1 to n), "a-b" and "a-" (a to 65535). Tokens that cannot be
    /// parsed are skipped. For example, "21, 5000-5009, 6000-" counts 1+10+59536 = 59547.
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
      return count;
    }
    /// <summary>
    /// Returns current+1 when current lies inside a range below its high. Otherwise returns the
    /// lowest start of any range lying above current, and failing that wraps to the lowest start
    /// overall, or 0 when nothing parses. With "5000-5002,6000": 0 gives 5000, 5002 gives 6000, and
    /// 6000 wraps to 5000.
    /// </summary>
    private static int NextPort(j2cs.JavaString ranges, int current)
    {
      j2cs.StringTokenizer tokens = new j2cs.StringTokenizer(ranges, j2cs.JavaString.Wrap(","));
      int nextLow = 65536;
      int lowest = 65536;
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
      return nextLow < 65536 ? nextLow : lowest < 65536 ? lowest : 0;
    }
    /// <summary>
    /// The extra argument is not passed on to the listener.
    /// </summary>
    public override void OnConnectionStatus(j2cs.JavaString text, int code, j2cs.JavaString description, j2cs.JavaString extra)
    {
      if (events != null)
      {
        events.OnConnectionStatus(text, code, description);
      }
    }

    public virtual void OnPITrail(int direction, j2cs.JavaString message)
    {
      lock (syncRoot)
      {
        // Events are suppressed once connectionError is set, so callbacks stop after a fatal error.
        if (connectionError == null && events != null)
        {
          events.OnPITrail(direction, message);
        }
      }
    }

    public virtual void OnStartTransfer()
    {
      lock (syncRoot)
      {
        if (connectionError == null && events != null)
        {
          events.OnStartTransfer();
        }
      }
    }

    /// <summary>
    /// Unlike the other event methods, this one does not take syncRoot.
    /// </summary>
    public override void OnTransfer(long bytesTransferred, byte[] data)
    {
      if (connectionError == null && events != null)
      {
        events.OnTransfer(bytesTransferred, data);
      }
    }

    public virtual void OnEndTransfer()
    {
      lock (syncRoot)
      {
        if (connectionError == null && events != null)
        {
          events.OnEndTransfer();
        }
      }
    }

    public virtual void OnDirList(j2cs.JavaString entry, j2cs.JavaString fileName, bool isDirectory, long fileSize, j2cs.JavaString fileTime)
    {
      if (connectionError == null && events != null)
      {
        events.OnDirList(entry, fileName, isDirectory, fileSize, fileTime);
      }
    }

    /// <summary>
    /// A null error is reported as code 0 with the text "OK".
    /// </summary>
    public override void OnError(EngineException error)
    {
      if (connectionError == null && events != null)
      {
        if (error != null)
        {
          events.OnError(error.GetCode(), error.GetDescription());
        }
        else
        {
          events.OnError(0, j2cs.JavaString.Wrap("OK"));
        }
      }
    }

    /// <summary>
    /// Defaults are port 21, 20480-byte buffers, active mode, no TYPE, no resume, overwrite on and
    /// connectDataFirst on. Events are wired only when the owner implements IFtpEvents.
    /// </summary>
    public FtpClient(object owner, object context)
        : base(owner, context)
    {
      rawCommand = j2cs.JavaString.Wrap("");
      currentOperation = 0;
      transferMode = 0;
      startByte = j2cs.JavaString.Wrap("0");
      passive = false;
      readingReply = false;
      portRange = CoreBase.EmptyText;
      lastPort = 0;
      overwrite = true;
      reservedFlagA = false;
      reservedFlagB = false;
      useEpsv = false;
      connectDataFirst = true;
      useRemoteHostForPassive = false;
      events = null;
      if (owner is IFtpEvents)
      {
        events = (IFtpEvents)owner;
      }
      try
      {
        SetRemotePort(21);
      }
      catch (EngineException)
      {
      }
      try
      {
        // The override runs here while dataConnection is still null, so only the control
        // connection is set. Errors are ignored.
        SetSendBufferSize(20480);
      }
      catch (EngineException)
      {
      }
      try
      {
        SetReceiveBufferSize(20480);
      }
      catch (EngineException)
      {
      }
      ResetProperties();
      // Control-channel lines end in CRLF, matching the terminator SendCommand and the transfer
      // helpers append.
      base.SetLineTerminator(CoreBase.CrLfBytes);
      h(true);
    }
    private j2cs.JavaString rawCommand;
    private DataConnection dataConnection;
    /// <summary>
    /// Holds the code of the operation Execute is running, using the numbering listed in Execute. 0
    /// means idle.
    /// </summary>
    private int currentOperation;
    /// <summary>
    /// 1 means ASCII (TYPE A), 2 means binary (TYPE I), and 0 means no TYPE has been chosen.
    /// </summary>
    internal int transferMode;
    /// <summary>
    /// Kept as text and sent verbatim in REST. "0" means start at the beginning.
    /// </summary>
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
    /// <summary>
    /// The last port tried for an active-mode listener. NextPort continues from it, so each
    /// transfer moves on through the range.
    /// </summary>
    private int lastPort;
    private bool overwrite;
    private bool reservedFlagA;
    private bool reservedFlagB;
    private bool useEpsv;
    private bool connectDataFirst;
    private bool useRemoteHostForPassive;
    private IFtpEvents events;

    /// <summary>
    /// Latin-1 byte forms of the reply codes "220" and "234" and of the AUTH TLS and AUTH SSL
    /// commands, each command ending in CRLF.
    /// </summary>
    protected internal static byte[] ServiceReadyCode = Latin1Text.ToBytes(j2cs.JavaString.Wrap("220"));
    protected internal static byte[] AuthAcceptedCode = Latin1Text.ToBytes(j2cs.JavaString.Wrap("234"));
    protected internal static byte[] AuthTlsCommand = Latin1Text.ToBytes(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("AUTH TLS"), CoreBase.CrLfText));
    protected internal static byte[] AuthSslCommand = Latin1Text.ToBytes(j2cs.JavaString.Concat(j2cs.JavaString.Wrap("AUTH SSL"), CoreBase.CrLfText));
  }
}
