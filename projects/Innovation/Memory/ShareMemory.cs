/*
 * Shares a block of named memory, backed by the paging file, between processes as an append-only
 * byte log. Init creates or opens the mapping and maps a view of it. The first 50 bytes hold a
 * UTF-16 header "length\0count", and payload bytes follow from offset 50. Write appends after the
 * current length and rewrites the header, Read copies the whole payload out, and Clear zeroes
 * header and payload. Write, Read, Clear and the getters each reread the header first, so the
 * length and count fields only cache what the shared memory holds.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Innovation.Memory
{
  /// <summary>
  /// Instances that pass the same name to Init, in one process or several, map the same bytes and
  /// share the same named semaphores.
  /// </summary>
  public class ShareMemory
  {
    /// <summary>已经存在指向这个映射文件的句柄时,使用CreateFileMapping函数的返回值,函数GetLastError　将返回ERROR_ALREADY_EXISTS。根据该値可以判断这个共享内存映射对象是否已经存在。</summary>
    private const int ERROR_ALREADY_EXISTS = 183;
    /// <summary>指定文件映射对象可以交换文件或写时拷贝页面。</summary>
    private const int FILE_MAP_COPY = 0x0001;
    /// <summary>指定文件映射对象可以交换文件或写入页面。</summary>
    private const int FILE_MAP_WRITE = 0x0002;
    /// <summary>指定文件映射对象可以交换文件或读出页面。默认属性，应用程序只读（struct 结构体只写该项即可保证数据顺序）。</summary>
    private const int FILE_MAP_READ = 0x0004;
    /// <summary>指定文件映射对象可以交换文件或所有页面。应用程序读写</summary>
    private const int FILE_MAP_ALL_ACCESS = 0x0002 + 0x0004;
    /// <summary>以只读方式保护文件的映射。如果文件已经以写方式打开，就会失败。</summary>
    private const int PAGE_READONLY = 0x02;
    /// <summary>以读写方式保护文件的映射。如果文件已经以复制方式打开，就会失败。</summary>
    private const int PAGE_READWRITE = 0x04;
    /// <summary>复制方式保护文件的映射。如果文件已经以复制方式打开，就会失败。</summary>
    private const int PAGE_WRITECOPY = 0x08;
    /// <summary>保护映射可执行文件。</summary>
    private const int PAGE_EXECUTE = 0x10;
    /// <summary>保护映射可执行文件和只读。</summary>
    private const int PAGE_EXECUTE_READ = 0x20;
    /// <summary>保护映射可执行文件和可读写。</summary>
    private const int PAGE_EXECUTE_READWRITE = 0x40;
    /// <summary>提交分配所有页面（RAM或硬盘）</summary>
    private const int SEC_COMMIT = 0x8000000;
    ///<summary>将文件作为映射文件加载</summary>
    private const int SEC_IMAGE = 0x1000000;
    ///<summary>将所有页面锁定在物理内存中。</summary>
    private const int SEC_NOCACHE = 0x10000000;
    ///<summary>预订页面区域，作为提交分配的结果。保留分配页面预防其他分配程序使用。预留页面不能用于其他分配相关。</summary>
    private const int SEC_RESERVE = 0x4000000;
    ///<summary>无效句柄值</summary>
    private const int INVALID_HANDLE_VALUE = -1;
    //信息
    private const int infoSize = 50;

    /// <summary>向指定窗口发送消息</summary>
    /// <param name="hWnd">要发送消息的窗口所在的句柄</param>
    /// <param name="Msg">指定被发送的消息</param>
    /// <param name="wParam">作为附加的信息。具体内容调用时指定。</param>
    /// <param name="lParam">作为附加的信息。具体内容调用时指定。</param>
    /// <returns></returns>
    [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
    public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, IntPtr lParam);

    /// <summary>文件映射对象的创建函数 内存有名称的共享内存</summary>
    /// <param name="hFile">为打开的文件句柄, 如果为INVALID_HANDLE_VALUE, 则要创建一匿名的映射对象(建立的是基于系统页面文件的映射对象), 此情况下, dwMaximumSizeHigh和dwMaximumSizeLow参数不能为0, dwMaximumSizeHigh和dwMaximumSizeLow共同确定映射对象的大小. </param>
    /// <param name="lpAttributes">SECURITY_ATTRIBUTES结构指针, 如果不特别指定, 置为NULL即可</param>
    /// <param name="flProtect">指定映射对象的页面保护类型, 可取PAGE_READONLY, PAGE_READWRITE, PAGE_WRITECOPY. 这些是公共的保护属性, 还有一些特殊用法的保护属性常量, 详阅:Memory Protection Constants</param>
    /// <param name="dwMaxSizeHi">映射对象以字节计的最大长度的高32位, 一般为0</param>
    /// <param name="dwMaxSizeLow">映射对象以字节计的最大长度的低32位</param>
    /// <param name="lpName">映射对象的名称字符串, 对象名中不能有反斜杠(\), 如果为NULL, 表示的是匿名的文件映射对象</param>
    /// <returns>如果函数成功,返回值是文件映射对象的句柄。如果对像已经存在,函数返回其句柄,GetLastError 函数返回ERROR_ALREADY_EXISTS。如果函数失败, 返回值为NULL。若要获得更多的错误信息, 调用GetLastError函数。</returns>
    [DllImport("Kernel32.dll", EntryPoint = "CreateFileMapping", CharSet = CharSet.Auto)]
    public static extern IntPtr CreateFileMapping(int hFile, IntPtr lpAttributes, uint flProtect,
       uint dwMaxSizeHi, uint dwMaxSizeLow, string lpName);

    /// <summary>
    /// Init calls this overload because it passes an IntPtr handle. SetLastError = true lets
    /// Marshal.GetLastWin32Error report ERROR_ALREADY_EXISTS when the name is already taken.
    /// </summary>
    [DllImport("Kernel32.dll", EntryPoint = "CreateFileMapping", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern IntPtr CreateFileMapping(IntPtr hFile, IntPtr lpAttributes, uint flProtect,
       uint dwMaxSizeHi, uint dwMaxSizeLow, string lpName);

    /// <summary> 打开映射对象的函数</summary>
    /// <param name="dwDesiredAccess">对对象的访问权限</param>
    /// <param name="bInheritHandle">是否由返回的句柄创建一个进程，如果不是则为false</param>
    /// <param name="lpName">打开映射对象的名称字符串，对象名不能有反斜杠。</param>
    /// <returns>如果函数成功，则返回值是映射对象的返回句柄；如果函数失败，则返回值为NULL。要获得更多的错误信息，调用GetLastError函数。</returns>
    [DllImport("Kernel32.dll", EntryPoint = "OpenFileMapping", CharSet = CharSet.Auto)]
    public static extern IntPtr OpenFileMapping(int dwDesiredAccess, [MarshalAs(UnmanagedType.Bool)]bool bInheritHandle,
                                                string lpName);

    /// <summary>把一个文件映射对象映射到当前应用程序的地址空间</summary>
    /// <param name="hFileMapping">要映射到进程地址空间的文件映射对象句柄。这个句柄必须由CreateFileMapping 或OpenFileMapping函数返回，而且不能为无效句柄值，也不能为空</param>
    /// <param name="dwDesiredAccess">对对象的访问权限</param>
    /// <param name="dwFileOffsetHigh">文件偏移的高32位置(4bytes)，如果文件映射对象小于文件大小，则必须要确保低32位(左边)最高的那位为0。一般用0即可以了。</param>
    /// <param name="dwFileOffsetLow">由文件映射将映射到视图中的第一个字节指定一个文件偏移量。偏移量必须是系统内存分配粒度的倍数（Windows2000中的64K），有关分配粒度的更多信息，请参照GetSytemInfo函数</param>
    /// <param name="dwNumberOfBytesToMap">要映射视图的大小，以字节为单位
    /// 可以是从文件映射中指定地址开始的文件的某个字节数，如果为0，则映射整个文件。</param>
    /// <returns></returns>
    [DllImport("Kernel32.dll", EntryPoint = "MapViewOfFile", CharSet = CharSet.Auto)]
    public static extern IntPtr MapViewOfFile(IntPtr hFileMapping, uint dwDesiredAccess, 
    uint dwFileOffsetHigh, uint dwFileOffsetLow, uint dwNumberOfBytesToMap);

    /// <summary>将文件数据映射到进程的地址空间函数</summary>
    /// <param name="pvBaseAddress">映射文件视图的开始地址。这个值必须与先前调用MapViewOffFile函数返回的地址相匹配</param>
    /// <returns></returns>
    [DllImport("Kernel32.dll", EntryPoint = "UnmapViewOfFile", CharSet = CharSet.Auto)]
    public static extern bool UnmapViewOfFile(IntPtr pvBaseAddress);

    /// <summary>关闭一个内核对象。其中包括文件、文件映射、进程、线程、安全和同步对象等。使用这个函数时应小心</summary>
    /// <param name="handle">一个有效的句柄。可有CreateFile, CreateFileMapping, OpenEvent, OpenMutex, OpenSemaphore等函数返回。</param>
    [DllImport("Kernel32.dll", EntryPoint = "CloseHandle", CharSet = CharSet.Auto)]
    public static extern bool CloseHandle(IntPtr handle);

    /// <summary>返回调用线程的最后错误代码</summary>
    [DllImport("kernel32")]
    public static extern int GetLastError();

    /// <summary>
    /// Handle of the mapping. Close releases it, and so does Init when mapping the view fails.
    /// </summary>
    private IntPtr m_hSharedMemoryFile = IntPtr.Zero;
    /// <summary>
    /// Base of the mapped view, where the header starts.
    /// </summary>
    private IntPtr m_pwData = IntPtr.Zero;
    /// <summary>
    /// Each Write recomputes this as base + 50 + current length, so its starting value is not
    /// relied on.
    /// </summary>
    private IntPtr m_pwDataWrite = IntPtr.Zero;
    /// <summary>
    /// Fixed start of the payload, 50 bytes past the base.
    /// </summary>
    private IntPtr m_pwDataRead = IntPtr.Zero;
    /// <summary>
    /// True when Init found a mapping already created under this name. In that case the header is
    /// kept rather than reset.
    /// </summary>
    private bool m_bAlreadyExist = false;
    private bool m_bInit = false;
    /// <summary>
    /// Size of the view after Init clamps it. Every bounds check compares against this value.
    /// </summary>
    private long m_MemSize = 0;
    private System.Threading.Semaphore semRead;
    private System.Threading.Semaphore semWrite;
    /// <summary>
    /// Guards only the header write, apart from semWrite. This lets Write and Clear call
    /// WriteLengthAndCount while they hold semWrite without waiting on themselves.
    /// </summary>
    private System.Threading.Semaphore semWriteLength;
    /// <summary>the length of memory data</summary>
    private int m_length = 0;
    /// <summary>
    /// Number of appends, as last read from or written to the header.
    /// </summary>
    private int m_count = 0;

    /// <summary>
    /// Result codes. Init also returns 3 when the view cannot be mapped.
    /// </summary>
    public const int RESULT_OK = 0;
    public const int RESULT_NOT_INIT = 1;
    public const int RESULT_OUTFLOW = 2;

    public ShareMemory()
    {
    }

    /// <summary>
    /// Releases the view and handle if the caller never called Close.
    /// </summary>
    ~ShareMemory()
    {
      Close();
    }

    /// <summary>Init and Create</summary>
    /// <param name="strName">Shared memory name</param>
    public int Init(string strName, long lngSize)
    {
      // A size of zero or less, or above 8388608 bytes, falls back to 8388608. For example,
      // Init(name, 0) and Init(name, 10000000) both map 8388608 bytes.
      if (lngSize <= 0 || lngSize > 8388608)
        lngSize = 8388608;
      m_MemSize = lngSize;      //储存共享空间

      // An empty name returns RESULT_NOT_INIT and creates nothing. A null name throws
      // NullReferenceException here.
      if (strName.Length > 0)
      {
        //Create file mapping
        m_hSharedMemoryFile = CreateFileMapping(new IntPtr(INVALID_HANDLE_VALUE),
        IntPtr.Zero, PAGE_READWRITE,
        0, (uint)lngSize, strName);
        // The error is read at once, before another interop call can overwrite the thread's last
        // error.
        int lastError = Marshal.GetLastWin32Error();

        if (lastError == ERROR_ALREADY_EXISTS)
        {
          m_bAlreadyExist = true;
          //Already Exist then Open
          m_hSharedMemoryFile = OpenFileMapping(FILE_MAP_ALL_ACCESS, false, strName);
        }

        // If neither call gave a handle, Init reports RESULT_OUTFLOW, the same code used for a
        // size overflow.
        if (m_hSharedMemoryFile == IntPtr.Zero)
        {
          m_bAlreadyExist = false;
          m_bInit = false;
          return RESULT_OUTFLOW;
        }

        if (lastError == ERROR_ALREADY_EXISTS)
        {
          m_bAlreadyExist = true;
        }
        else
          m_bAlreadyExist = false;
		
        //Map File
        m_pwData = MapViewOfFile(m_hSharedMemoryFile, FILE_MAP_ALL_ACCESS,
        0, 0, (uint)lngSize);
        m_pwDataWrite = m_pwData;
        m_pwDataRead = IntPtr.Add(m_pwData, infoSize);


        if (m_pwData == IntPtr.Zero)
        {
          m_bInit = false;
          // The handle is closed here because Close only releases resources when m_bInit is true.
          CloseHandle(m_hSharedMemoryFile);
          return 3;
        }

        m_bInit = true;
      }
      else
        return RESULT_NOT_INIT;

      // Semaphores are set up only after a successful map. Until then semWrite and semWriteLength
      // are null: Write and WriteLengthAndCount throw on them, and Clear checks for null.
      SetSemaphore();

      // Only the process that created the mapping writes the 0/0 header. A process that opens an
      // existing mapping keeps the length and count already stored.
      if (!m_bAlreadyExist)
      {
        WriteLengthAndCount(0, 0);
      }

      return RESULT_OK;

    }

    /// <summary>Close if initialized</summary>
    public void Close()
    {
      // The m_bInit guard makes a second Close, or the finalizer after an explicit Close, do
      // nothing.
      if (m_bInit)
      {
        UnmapViewOfFile(m_pwData);
        CloseHandle(m_hSharedMemoryFile);
        m_bInit = false;
      }
    }

    public bool SetSemaphore()
    {
      try
      {
        // The semaphore names are fixed and not derived from the mapping name, so every instance
        // shares these three whatever memory name it uses.
        semRead = System.Threading.Semaphore.OpenExisting("ReadShareMemory");
        semWrite = System.Threading.Semaphore.OpenExisting("WriteShareMemory");
        semWriteLength = System.Threading.Semaphore.OpenExisting("WriteLengthShareMemory");
      }
      catch (System.Exception)
      {
        // Runs if opening any one of them fails. A named Semaphore constructor opens an existing
        // semaphore of that name or creates it. New ones start with read at 0 of 1, and write and
        // header-write at 1 of 1, which means free.
        semRead = new System.Threading.Semaphore(0, 1, "ReadShareMemory");
        semWrite = new System.Threading.Semaphore(1, 1, "WriteShareMemory");
        semWriteLength = new System.Threading.Semaphore(1, 1, "WriteLengthShareMemory");
      }
     
      
      return true;
    }

    /// <summary>Get the length and the count of data</summary>
    /// <returns>Result</returns>
    public int ReadLengthAndCount()
    { //比较信息大小是否小于总内存，如果小则读出信息放到m_length，m_count;
      byte[] bytLengthAndCount = new byte[infoSize];
      // With a mapping smaller than the header, the header cannot be read. For example, Init(name,
      // 10) gives m_MemSize 10, which is less than 50.
      if (infoSize > m_MemSize)
      {
        return RESULT_OUTFLOW;
      }
      try
      {

        if (m_bInit)
        {
          System.Runtime.InteropServices.Marshal.Copy(m_pwData, bytLengthAndCount, 0, infoSize);
        }
        else
        {
          return RESULT_NOT_INIT;
        }

        // Example: header bytes holding "120\03" decode to that string. Trimming the zero
        // characters and splitting on '\0' gives ["120","3"], so length is 120 and count is 3.
        string strInfo = System.Text.Encoding.Unicode.GetString(bytLengthAndCount);
        string strLengthAndCount = strInfo.Trim('\0');
        string[] strAry = System.Text.RegularExpressions.Regex.Split(strLengthAndCount, "\0");
        m_length = System.Convert.ToInt32(strAry[0]);
        m_count = System.Convert.ToInt32(strAry[1]);

      }
      catch
      {

      }
      return RESULT_OK;
    }

    /// <summary>Write the length and the count of data</summary>
    /// <param name="length">the length of data</param>
    /// <param name="count">the count of data</param>
    /// <returns>Result</returns>
    public int WriteLengthAndCount(int length, int count)
    {//将长度和计数拼接后写回内存
      if (infoSize > m_MemSize)
      {
        return RESULT_OUTFLOW;
      }
      semWriteLength.WaitOne();
      try
      {
        // Only the bytes of this string are written, and later bytes of the 50-byte area are left
        // as they are. Clear zeroes the whole area before it writes "0\00".
        string strLengthAndCount = Convert.ToString(length) + "\0" + Convert.ToString(count);
        byte[] bytLengthAndCount = System.Text.Encoding.Unicode.GetBytes(strLengthAndCount);

        if (m_bInit)
        {
          System.Runtime.InteropServices.Marshal.Copy(bytLengthAndCount, 0, m_pwData, bytLengthAndCount.Length);
        }
        else
        {
          // Released on this early path as well, because the shared release below is not reached.
          semWriteLength.Release();
          return RESULT_NOT_INIT;
        }
      }
      catch
      {

      }
      semWriteLength.Release();
      return RESULT_OK;
    }

    /// <summary>Read the data from memroy</summary>
    /// <returns>Result</returns>
    public int Read(ref byte[] bytData)
    {
      // Read takes none of the semaphores.
      ReadLengthAndCount();

      if (m_length < 0 || (long)infoSize + m_length > m_MemSize)
      {
        return RESULT_OUTFLOW;
      }
      try
      {
        if (m_bInit)
        {
          // Copies m_length bytes from the payload start into the caller's array, which must
          // already be at least that long. If it is shorter, Marshal.Copy throws, the catch
          // swallows it, and RESULT_OK is returned.
          System.Runtime.InteropServices.Marshal.Copy(m_pwDataRead, bytData, 0, m_length);
        }
        else
        {
          return RESULT_NOT_INIT;
        }
      }
      catch
      {

      }

      return RESULT_OK;
    }

    public int Write(string data)
    {
      // Text is stored as UTF-8 with no separator or terminator, so successive writes form one
      // unbroken byte stream.
      byte[] bytDataFile = Encoding.UTF8.GetBytes(data);
      return Write(bytDataFile, bytDataFile.Length);
    }

    public int ClearAndWrite(string data)
    {
      // Clear and the following Write each acquire semWrite on their own.
      Clear();
      byte[] bytDataFile = Encoding.UTF8.GetBytes(data);
      return Write(bytDataFile, bytDataFile.Length);
    }

    /// <summary>Write the data</summary>
    /// <param name="bytData">Data which is set by byte</param>
    /// <param name="lngSize">Size which is set data</param>
    /// <returns>Result</returns>
    public int Write(byte[] bytData, int lngSize)
    {
      // Held across the header read, the copy and the header update, so appends through different
      // instances do not overlap.
      semWrite.WaitOne();

      ReadLengthAndCount();

      try
      {
        // Example: with 8388608 bytes mapped and 8388500 bytes stored, appending 100 needs 50 +
        // 8388500 + 100 = 8388650 > 8388608, so the append is refused with a message box. The sum
        // is computed as long so it cannot overflow int.
        if (m_length < 0 || lngSize < 0 || (long)infoSize + m_length + lngSize > m_MemSize)
        {
          semWrite.Release();
          System.Windows.Forms.MessageBox.Show("Share memory is full. " + (m_length + lngSize) + ">" + m_MemSize);
          return RESULT_OUTFLOW;
        }

        if (m_bInit)
        {
          // The offset comes from the header just read, so the append lands after whatever any
          // process wrote last.
          m_pwDataWrite = IntPtr.Add(m_pwData, m_length + infoSize);
          System.Runtime.InteropServices.Marshal.Copy(bytData, 0, m_pwDataWrite, lngSize);
          // Updated only after the copy succeeds. If Copy throws, the header is not rewritten.
          m_length += lngSize;
          m_count++;
        }
        else
        {
          semWrite.Release();
          return RESULT_NOT_INIT;
        }

        WriteLengthAndCount(m_length, m_count);
      }
      catch
      {

      }

      semWrite.Release();
      return RESULT_OK;
    }

    /// <summary>Read the length of data</summary>
    /// <returns>Length</returns>
    public int GetLength()
    {
      ReadLengthAndCount();
      return m_length;
    }

    /// <summary>Read the count of data</summary>
    /// <returns>Count</returns>
    public int GetCount()
    {
      ReadLengthAndCount();
      return m_count;
    }

    /// <summary>Clear the data of memroy.Just vacant length and count</summary>
    /// <returns>Result</returns>
    public int Clear()
    {
      // Before Init, semWrite is null and m_MemSize is 0, so Clear takes no lock and the bounds
      // check returns RESULT_OUTFLOW.
      System.Threading.Semaphore sem = semWrite;
      if (sem != null)
        sem.WaitOne();
      ReadLengthAndCount();
      if (m_length < 0 || (long)infoSize + m_length > m_MemSize)
      {
        if (sem != null)
          sem.Release();
        return RESULT_OUTFLOW;
      }

      if (m_bInit)
      {
        try
        {
          // A new array is all zeros, so this copy zeroes the header and every stored payload
          // byte.
          byte[] bytAll = new byte[infoSize + m_length];
          for (int i = 0; i < infoSize; i++)
            bytAll[i] = 0;
          System.Runtime.InteropServices.Marshal.Copy(bytAll, 0, m_pwData, infoSize + m_length);
          m_pwDataWrite = m_pwData;
          m_length = 0;
          m_count = 0;
          // Writes "0\00" onto the zeroed header so every reader parses length 0 and count 0.
          WriteLengthAndCount(0, 0);
        }
        catch
        {

        }
      }

      if (sem != null)
        sem.Release();
      return RESULT_OK;
    }
  }
}
