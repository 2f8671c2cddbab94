#!/usr/bin/env python3
"""STAND-IN for the chamber's central synchronization server (central DB) that TALVAVEL1 talks to.

Not the real server: a small HTTP server on 127.0.0.1 that speaks the protocol described at the top of
src/Framework/manager/AbstractSynchronizationManager.cs. It answers only from its own folder and from what
it was sent; it never hands out a registration key (the workstation's key stays as it is).

  python3 stubs/sync-server/server.py [path to i.cod]     (default: ../registration/i.cod; port = its sport)

Its folder:
  files/          served files: XSD schemas (*.xsd) and reference files (*.cod); a file's version is its
                  modification time, so an edited file is offered again
  program/        the program installer, if it holds one (any file but VERSION) and its version in VERSION ("1.2")
  messages.txt    lines shown to the workstation after hello (optional)
  sim/<nr>.xml    SIM certificate projects by document number (optional)
  data/<tppn>_<arm>/certificates/<blankNo>.xml   certificates posted by a workstation (written here)
  data/<tppn>_<arm>/changes.xml   changes made in the central DB for that workstation (optional, by hand):
                  <changes date="yyyy-MM-ddTHH:mm:ss"><change id oldBlankNo oldReferenceNo oldStatus
                  newBlankNo newReferenceNo newStatus/>...</changes>; the workstation deletes its
                  certificates created up to date and applies the changes it has not applied yet
"""
import io
import os
import sys
import zipfile
import xml.etree.ElementTree as ET
from datetime import datetime
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, quote, urlparse

HOME = os.path.dirname(os.path.abspath(__file__))
FILES = os.path.join(HOME, 'files')
PROGRAM = os.path.join(HOME, 'program')
DATA = os.path.join(HOME, 'data')


def xml_bytes(root):
    return b'<?xml version="1.0" encoding="utf-8"?>' + ET.tostring(root, encoding='utf-8', xml_declaration=False)


def arm_dir(query):
    return os.path.join(DATA, '%03d_%02d' % (int(query['tppn'][0]), int(query['arm'][0])))


def stored_rows(folder):
    """Certificates held for a workstation: blankNo -> row element."""
    certs = os.path.join(folder, 'certificates')
    rows = {}
    if os.path.isdir(certs):
        for name in sorted(os.listdir(certs)):
            row = ET.parse(os.path.join(certs, name)).getroot()
            rows[row.get('blankNo')] = row
    return rows


def store_row(folder, row):
    certs = os.path.join(folder, 'certificates')
    os.makedirs(certs, exist_ok=True)
    ET.ElementTree(row).write(os.path.join(certs, row.get('blankNo') + '.xml'), encoding='utf-8', xml_declaration=True)


def changes_after(folder, last_known):
    """The changes file's element with only the changes newer than last_known; None when there are none."""
    path = os.path.join(folder, 'changes.xml')
    if not os.path.exists(path):
        return None
    changes = ET.parse(path).getroot()
    for change in list(changes):
        if int(change.get('id')) <= last_known:
            changes.remove(change)
    return changes if len(changes) else None


def last_change_id(folder):
    path = os.path.join(folder, 'changes.xml')
    if not os.path.exists(path):
        return 0
    return max([int(c.get('id')) for c in ET.parse(path).getroot()] or [0])


def apply_changes(folder, changes):
    """The central DB's own copies follow the changes it sends."""
    rows = stored_rows(folder)
    for change in changes:
        row = rows.get(change.get('oldBlankNo'))
        if row is None or row.get('referenceNo') != change.get('oldReferenceNo'):
            continue
        os.remove(os.path.join(folder, 'certificates', row.get('blankNo') + '.xml'))
        row.set('blankNo', change.get('newBlankNo'))
        row.set('referenceNo', change.get('newReferenceNo'))
        row.set('status', change.get('newStatus'))
        store_row(folder, row)


def program_file():
    """(installer name, version) or None."""
    if not os.path.isdir(PROGRAM) or not os.path.exists(os.path.join(PROGRAM, 'VERSION')):
        return None
    names = [n for n in sorted(os.listdir(PROGRAM)) if n != 'VERSION']
    if not names:
        return None
    return names[0], open(os.path.join(PROGRAM, 'VERSION'), encoding='utf-8').read().strip()


class Handler(BaseHTTPRequestHandler):
    def endpoint(self):
        return 'http://%s:%d/cdb' % self.server.server_address

    def answer(self, body, content_type='text/xml; charset=utf-8', code=200):
        self.send_response(code)
        self.send_header('Content-Type', content_type)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        url = urlparse(self.path)
        query = parse_qs(url.query)
        path = url.path
        if 'tppn' not in query or 'arm' not in query:
            return self.answer(b'tppn and arm are required', 'text/plain', 400)
        folder = arm_dir(query)
        if path == '/hello':
            root = ET.Element('hello')
            ET.SubElement(root, 'cdb', url=self.endpoint())
            messages = os.path.join(HOME, 'messages.txt')
            if os.path.exists(messages):
                for line in open(messages, encoding='utf-8').read().splitlines():
                    if line.strip():
                        ET.SubElement(root, 'msg').text = line
            ET.SubElement(root, 'msg').text = 'Сертификатов рабочего места %s в центральной базе: %d' % (
                os.path.basename(folder), len(stored_rows(folder)))
            return self.answer(xml_bytes(root))
        if path.startswith('/cdb/') and path.endswith('/version'):
            root = ET.Element('versions')
            program = program_file()
            if program:
                ET.SubElement(root, 'program', name=program[0], version=program[1],
                              url=self.endpoint() + '/program/' + quote(program[0]))
            for name in sorted(os.listdir(FILES)):
                ET.SubElement(root, 'file', name=name, version=str(int(os.path.getmtime(os.path.join(FILES, name)))),
                              url=self.endpoint() + '/files/' + quote(name))
            return self.answer(xml_bytes(root))
        for prefix, home in (('/cdb/files/', FILES), ('/cdb/program/', PROGRAM)):
            name = os.path.basename(path[len(prefix):]) if path.startswith(prefix) else ''
            if name and os.path.isfile(os.path.join(home, name)):
                return self.answer(open(os.path.join(home, name), 'rb').read(), 'application/octet-stream')
        if path == '/cdb/restore':
            root = ET.Element('certificatePackage', program='cdb', belmevelNr=query['tppn'][0], armNr=query['arm'][0],
                              dateOfCreate=datetime.now().strftime('%Y-%m-%dT%H:%M:%S'))
            ET.SubElement(root, 'arm', lastKnownChange=str(last_change_id(folder)))
            certificates = ET.SubElement(root, 'certificates')
            certificates.extend(stored_rows(folder).values())
            zipped = io.BytesIO()
            with zipfile.ZipFile(zipped, 'w', zipfile.ZIP_DEFLATED) as z:
                z.writestr(os.path.basename(folder) + '.xml', xml_bytes(root))
            return self.answer(zipped.getvalue(), 'application/zip')
        if path == '/cdb/sim':
            number = os.path.basename(query.get('number', [''])[0])
            sim = os.path.join(HOME, 'sim', number + '.xml')
            if number and os.path.isfile(sim):
                return self.answer(open(sim, 'rb').read())
            root = ET.Element('errorJournal')
            ET.SubElement(root, 'error').text = 'Документ SIM %s не найден' % number
            return self.answer(xml_bytes(root))
        self.answer(b'not found', 'text/plain', 404)

    def do_POST(self):
        url = urlparse(self.path)
        query = parse_qs(url.query)
        if url.path != '/cdb/save' or 'tppn' not in query or 'arm' not in query:
            return self.answer(b'not found', 'text/plain', 404)
        folder = arm_dir(query)
        body = self.rfile.read(int(self.headers.get('Content-Length', 0)))
        result = ET.Element('save', status='0', statusText='')
        try:
            package = ET.fromstring(body)
        except ET.ParseError as e:
            result.set('status', '2')
            result.set('statusText', 'Пакет сертификатов не прочитан: %s' % e)
            return self.answer(xml_bytes(result))
        held = stored_rows(folder)
        for row in package.iter('row'):
            blank = row.get('blankNo', '0')
            if not blank.isdigit() or int(blank) <= 0:
                status = '2'  # the central DB keeps certificates by blank number
            else:
                blank = str(int(blank))
                row.set('blankNo', blank)
                status = '1' if blank in held else '0'
                store_row(folder, row)
            ET.SubElement(result, 'certificate', blankNr=blank, status=status)
        arm = package.find('arm')
        changes = changes_after(folder, int(arm.get('lastKnownChange', '0')) if arm is not None else 0)
        if changes is not None:
            apply_changes(folder, changes)
            result.append(changes)
        self.answer(xml_bytes(result))


def main():
    icod = sys.argv[1] if len(sys.argv) > 1 else os.path.join(HOME, '..', 'registration', 'i.cod')
    port = int(ET.parse(icod).getroot().find('ROWDATA/ROW').get('sport'))
    server = ThreadingHTTPServer(('127.0.0.1', port), Handler)
    print('sync server stand-in on http://127.0.0.1:%d (folder %s)' % (port, HOME), flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
