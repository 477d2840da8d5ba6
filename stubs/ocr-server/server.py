#!/usr/bin/env python3
"""Stand-in for the Baidu AI OCR service (aip.baidubce.com) and the Aliyun market OCR APIs
(tysbgpu.market.alicloudapi.com, form.market.alicloudapi.com).

It listens on 127.0.0.1 as an HTTP proxy (port OCR_STUB_PORT, default 8899): a CONNECT to one of
those hosts is answered with TLS under a certificate signed by a CA made at start with openssl
(ca.crt in OCR_STUB_DIR). Recognition is handed on to tesseract; tables are .xlsx files built from
the recognised text, one row a line and one cell a word.
"""
import base64, http.server, io, itertools, json, os, socketserver, ssl, subprocess, sys, tempfile, urllib.parse, uuid, zipfile
from xml.sax.saxutils import escape

HOSTS = ['aip.baidubce.com', 'tysbgpu.market.alicloudapi.com', 'form.market.alicloudapi.com']
PORT = int(os.environ.get('OCR_STUB_PORT', '8899'))
DIR = os.environ.get('OCR_STUB_DIR', os.path.join(tempfile.gettempdir(), 'ocr-stub'))
TABLES = {}  # Baidu form_ocr request_id -> .xlsx bytes
ids = itertools.count(1)


def make_certificates():
    os.makedirs(DIR, exist_ok=True)
    ca, key, host, ext = (os.path.join(DIR, n) for n in ('ca', 'host.key', 'host', 'host.ext'))
    with open(ext, 'w') as f:
        f.write('subjectAltName=' + ','.join('DNS:' + h for h in HOSTS) + '\n')
    for args in (['req', '-x509', '-newkey', 'rsa:2048', '-nodes', '-keyout', ca + '.key', '-out', ca + '.crt.new', '-days', '30', '-subj', '/CN=OCR stand-in CA'],
                 ['req', '-newkey', 'rsa:2048', '-nodes', '-keyout', key, '-out', host + '.csr', '-subj', '/CN=' + HOSTS[0]],
                 ['x509', '-req', '-in', host + '.csr', '-CA', ca + '.crt.new', '-CAkey', ca + '.key', '-CAcreateserial', '-out', host + '.crt', '-days', '30', '-extfile', ext]):
        subprocess.run(['openssl'] + args, check=True, capture_output=True)
    os.replace(ca + '.crt.new', ca + '.crt')  # ca.crt appears once the host certificate is ready
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(host + '.crt', key)
    return context


def recognise(image):
    """The text lines tesseract reads in an image."""
    with tempfile.NamedTemporaryFile(suffix='.img') as f:
        f.write(image)
        f.flush()
        out = subprocess.run(['tesseract', f.name, 'stdout', '-l', 'chi_sim+eng'], capture_output=True, check=True).stdout
    return [line.strip() for line in out.decode('utf-8').splitlines() if line.strip()]


def xlsx(lines):
    """A workbook with one row a line and one cell a word."""
    def column(i):
        return (column(i // 26 - 1) if i >= 26 else '') + chr(65 + i % 26)
    rows = ''.join('<row r="%d">%s</row>' % (r + 1, ''.join('<c r="%s%d" t="inlineStr"><is><t>%s</t></is></c>' % (column(c), r + 1, escape(w))
                                                          for c, w in enumerate(line.split())))
                   for r, line in enumerate(lines))
    parts = {
        '[Content_Types].xml': '<Types xmlns="http://schemas.openxmlformats.org/package/2006/content-types"><Default Extension="rels" ContentType="application/vnd.openxmlformats-package.relationships+xml"/><Default Extension="xml" ContentType="application/xml"/><Override PartName="/xl/workbook.xml" ContentType="application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml"/><Override PartName="/xl/worksheets/sheet1.xml" ContentType="application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml"/></Types>',
        '_rels/.rels': '<Relationships xmlns="http://schemas.openxmlformats.org/package/2006/relationships"><Relationship Id="rId1" Type="http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument" Target="xl/workbook.xml"/></Relationships>',
        'xl/workbook.xml': '<workbook xmlns="http://schemas.openxmlformats.org/spreadsheetml/2006/main" xmlns:r="http://schemas.openxmlformats.org/officeDocument/2006/relationships"><sheets><sheet name="Sheet1" sheetId="1" r:id="rId1"/></sheets></workbook>',
        'xl/_rels/workbook.xml.rels': '<Relationships xmlns="http://schemas.openxmlformats.org/package/2006/relationships"><Relationship Id="rId1" Type="http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet" Target="worksheets/sheet1.xml"/></Relationships>',
        'xl/worksheets/sheet1.xml': '<worksheet xmlns="http://schemas.openxmlformats.org/spreadsheetml/2006/main"><sheetData>%s</sheetData></worksheet>' % rows,
    }
    data = io.BytesIO()
    with zipfile.ZipFile(data, 'w', zipfile.ZIP_DEFLATED) as z:
        for name, xml in parts.items():
            z.writestr(name, '<?xml version="1.0" encoding="UTF-8" standalone="yes"?>' + xml)
    return data.getvalue()


class Handler(http.server.BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def do_CONNECT(self):
        host = self.path.rsplit(':', 1)[0]
        if host not in HOSTS:
            return self.reply(502, {'error': 'no such host here: ' + host})
        self.send_response(200, 'Connection Established')
        self.end_headers()
        self.wfile.flush()
        try:
            self.connection = self.request = CONTEXT.wrap_socket(self.connection, server_side=True)
        except (ssl.SSLError, OSError) as e:
            self.log_message('TLS with %s failed: %s', host, e)
            self.close_connection = True
            return
        self.rfile = self.connection.makefile('rb')
        self.wfile = socketserver._SocketWriter(self.connection)
        self.host = host
        self.close_connection = False

    def reply(self, code, body, headers=(), content_type='application/json; charset=UTF-8'):
        data = body if isinstance(body, bytes) else json.dumps(body, ensure_ascii=False).encode('utf-8')
        self.send_response(code)
        for name, value in headers:
            self.send_header(name, value)
        self.send_header('Content-Type', content_type)
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        path = urllib.parse.urlsplit(self.path).path
        if path.startswith('/download/') and path[10:-5] in TABLES:
            return self.reply(200, TABLES[path[10:-5]], content_type='application/vnd.openxmlformats-officedocument.spreadsheetml.sheet')
        self.reply(404, {'error_code': 404, 'error_msg': 'not found'})

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get('Content-Length') or 0))
        path = urllib.parse.urlsplit(self.path).path
        if getattr(self, 'host', '').endswith('alicloudapi.com'):
            return self.aliyun(path, body)
        form = {k: v[0] for k, v in urllib.parse.parse_qs(body.decode('utf-8'), keep_blank_values=True).items()}
        log_id = next(ids)
        if path == '/oauth/2.0/token':
            return self.reply(200, {'access_token': uuid.uuid4().hex, 'expires_in': 2592000, 'scope': 'public brain_all_scope vis-ocr_ocr'})
        if path == '/rest/2.0/solution/v1/form_ocr/get_request_result':
            if form.get('request_id') not in TABLES:
                return self.reply(200, {'log_id': log_id, 'error_code': 282808, 'error_msg': 'request id: %s not exist' % form.get('request_id')})
            link = 'https://%s/download/%s.xlsx' % (HOSTS[0], form['request_id'])
            return self.reply(200, {'log_id': log_id, 'result': {'request_id': form['request_id'], 'result_data': link, 'ret_code': 3, 'ret_msg': '已完成', 'percent': 100}})
        image = base64.b64decode(form.get('image', ''))
        if not image:
            return self.reply(200, {'log_id': log_id, 'error_code': 216200, 'error_msg': 'empty image'})
        lines = recognise(image)
        if path == '/rest/2.0/ocr/v1/general_basic':
            return self.reply(200, {'log_id': log_id, 'words_result_num': len(lines), 'words_result': [{'words': l} for l in lines]})
        if path == '/rest/2.0/solution/v1/form_ocr/request':
            request_id = '%d_%s' % (log_id, uuid.uuid4().hex[:8])
            TABLES[request_id] = xlsx(lines)
            return self.reply(200, {'log_id': log_id, 'result': [{'request_id': request_id}]})
        self.reply(200, {'log_id': log_id, 'error_code': 3, 'error_msg': 'Unsupported openapi method'})

    def aliyun(self, path, body):
        auth = self.headers.get('Authorization', '')
        if not auth.startswith('APPCODE ') or not auth[8:].strip():
            return self.reply(401, b'', headers=[('X-Ca-Error-Message', 'Invalid AppCode')])
        image = base64.b64decode(json.loads(body.decode('utf-8')).get('image', ''))
        lines = recognise(image)
        if path == '/api/predict/ocr_general':
            return self.reply(200, {'success': True, 'request_id': uuid.uuid4().hex, 'ret': [{'word': l} for l in lines]})
        if path == '/api/predict/ocr_table_parse':
            return self.reply(200, {'success': True, 'request_id': uuid.uuid4().hex, 'tables': base64.b64encode(xlsx(lines)).decode('ascii')})
        self.reply(404, b'', headers=[('X-Ca-Error-Message', 'Invalid Url')])

    def log_message(self, format, *args):
        sys.stderr.write('%s %s\n' % (getattr(self, 'host', '-'), format % args))


if __name__ == '__main__':
    CONTEXT = make_certificates()
    server = http.server.ThreadingHTTPServer(('127.0.0.1', PORT), Handler)
    server.daemon_threads = True
    print('OCR stand-in on 127.0.0.1:%d, CA %s' % (PORT, os.path.join(DIR, 'ca.crt')), flush=True)
    server.serve_forever()
